/*
 * Fills one mission row from a Mission: the title, the required level written into two labels of
 * which only the one matching the player's points shows, the icon for the mission type and a check
 * mark when completed. selectRow and deselectRow toggle only the highlight and don't depend on
 * set.
 */
using System;
using UnityEngine;

public class CircuitMissionItem : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel levelAvailableLabel;
    public UILabel levelUnavailableLabel;

    public UISprite chronoTexture;
    public UISprite raceTexture;
    public UISprite duelTexture;
    public UISprite selectedBackground;
    public UISprite checkDoneTexture;

    public void set(Mission mission)
    {
        titleLabel.text = mission.title;

        int levelRequired = mission.levelRequired;
        Mission.Type missionType = mission.type;

        // level label
        levelAvailableLabel.text = levelRequired.ToString();
        levelUnavailableLabel.text = levelRequired.ToString();

        // level texture
        levelAvailableLabel.gameObject.SetActive(PlayerData.Instance.points >= levelRequired);
        levelUnavailableLabel.gameObject.SetActive(PlayerData.Instance.points < levelRequired);

        // mission type texture
        chronoTexture.gameObject.SetActive(missionType == Mission.Type.Chrono);
        raceTexture.gameObject.SetActive(missionType == Mission.Type.Race);
        duelTexture.gameObject.SetActive(missionType == Mission.Type.Duel);

        checkDoneTexture.gameObject.SetActive(mission.completed);
    }

    public void selectRow()
    {
        selectedBackground.gameObject.SetActive(true);
    }

    public void deselectRow()
    {
        selectedBackground.gameObject.SetActive(false);
    }
}
