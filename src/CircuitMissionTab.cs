/*
 * Tracks which mission tab is highlighted through a static reference shared by all tabs, so
 * selecting one unhighlights the previous one, while a click asks the controller to reload
 * missions for this tab's index.
 */
using UnityEngine;

public class CircuitMissionTab : MonoBehaviour {
    public static CircuitMissionTab selectedTab = null;
    public UISprite selectedBackground;
    public int tabIndex;

    private void Awake() {
        deselect();
    }

    public void select() {
        if (selectedTab != null) {
            selectedTab.deselect();
        }
        selectedBackground.gameObject.SetActive(true);
        selectedTab = this;
    }

    public void deselect() {
        Debug.Log("GameObject: "+name);
        selectedBackground.gameObject.SetActive(false);
    }

    public void onTabClick() {
        CircuitMissionsController.Instance.reloadMissions(tabIndex);
    }
}
