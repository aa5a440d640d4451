using UnityEngine;

/// <summary>
/// The play services' leaderboard: the button and the player info follow PlayerData.GPGSEnabled.
/// </summary>
public class GPGSController : CL_MonoSingleton<GPGSController> {
	public UIButton leaderboardButton;
	public UIWidget playerInfoContiner;
	public string leaderboardId = "leaderboard_points";

	void Start() {
		leaderboardButton.gameObject.SetActive(PlayerData.Instance.GPGSEnabled);
		playerInfoContiner.gameObject.SetActive(PlayerData.Instance.GPGSEnabled);
	}

	public void updatePointsLeaderboard(int points) {
		Social.ReportScore(points, leaderboardId, (bool success) => {
			Debug.Log(success ? "Reported points: " + points : "Failed to report points");
		});
	}
}
