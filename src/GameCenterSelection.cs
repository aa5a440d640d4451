/*
 * Reports the player's points to a per-track leaderboard through Unity's Social API and opens the
 * leaderboard and achievement screens. Start reads the active track number from a QueryTracks
 * component on the same object, and the leaderboard id is leaderboardID followed by that number.
 * onClick signs the user in and then reports, or, when the user is already signed in, only shows
 * the leaderboard. AutoReportInfo reports only for a user who is already signed in.
 */
using UnityEngine;
using System;

public class GameCenterSelection : MonoBehaviour {

    public string userInfo;
    public long points;
    public string leaderboardID;
    private string trackName;
    private int trackIDX;
    public GameObject AchievementBadge;
    private static Action<bool> anx;
	
    void Start () {
        trackName = GetComponent<QueryTracks>().getActiveTrack();
        // getActiveTrack returns a bare number such as "2", so int.Parse receives just the digits.
        trackName = trackName.Replace("track", string.Empty);
        trackIDX = int.Parse(trackName);
	}

    public void onClick() {
        ReportOnDemand();
    }

    public void AutoReportInfo(){
        if (Social.localUser.authenticated)
        {
            mainReportingCall();
        }
    }

    private void ReportOnDemand(){

        if (!Social.localUser.authenticated)
        {
            // Authentication is asynchronous; the score is reported from the callback only when
            // sign-in succeeds.
            Social.localUser.Authenticate((bool success) =>
            {
                if(success)
                {
                    Debug.Log("Authentication successful");
                    string userInfo = "Username: " + Social.localUser.userName +
                            "\nUser ID: " + Social.localUser.id +
                            "\nIsUnderage: " + Social.localUser.underage;
                    Debug.Log(userInfo);

                    mainReportingCall();
                }
                else
                {
                    Debug.Log("Authentication failed");
                }
            });
        }
        else {
            Social.ShowLeaderboardUI();
        }
    }

    public void showAchievementsBoard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
            // The badge is hidden only after the achievements screen has been shown to a signed-in
            // user.
            AchievementBadge.SetActive(false);
        }
                    
    }

    private void mainReportingCall()
    {
        points = PlayerData.Instance.points;
        Debug.Log("Los puntos son "+points);
        // With leaderboardID "board" and track 2, the score goes to "board2"; the leaderboard
        // screen opens whether the report succeeded or not.
        Social.ReportScore(points, leaderboardID + trackIDX, (bool success) =>
        {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            Social.ShowLeaderboardUI();
        });
    }

}
