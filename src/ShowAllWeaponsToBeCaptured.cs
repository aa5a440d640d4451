/*
 * Saves each player car as a transparent PNG, one after another. Start looks up the ScreenShot
 * component and starts a coroutine. For each index below BagConstants.MAX_NUMBER_PLAYERCARS, the
 * coroutine hides the previous car in CarList, shows the current one and waits for the frame to
 * end. It then saves playerCar1.png, playerCar2.png and so on through zzTransparencyCapture.
 */
using UnityEngine;
using System.Collections;

public class ShowAllWeaponsToBeCaptured : MonoBehaviour {

    private ScreenShot screenShotTaker;

    public GameObject CarInstance;
    public GameObject[] CarList;
    // Use this for initialization
    void Start()
    {
      
       screenShotTaker =this.GetComponent<ScreenShot>();
        StartCoroutine( TakeMonsterScreenShot() );
    }

    private void initAICars(int idx)
    {
        GameObject result = LoadCarAIResources(idx);
        CarInstance = Instantiate(result) as GameObject;
        CarInstance.rigidbody.isKinematic = true;
        CarInstance.GetComponent<RCCCarControllerV2>().enabled = false;
        CarInstance.transform.position = Vector3.zero;
    }

    public GameObject LoadCarAIResources(int idx)
    {
        Resources.UnloadUnusedAssets();
        string path = "Prefabs/GamePlay/AICars/AICar" + idx.ToString();

        path = "AssetBundleGameBase/" + path;
       
        return Resources.Load(path, typeof(GameObject)) as GameObject;
    }

    private IEnumerator TakeMonsterScreenShot()
    {
        int i = 0;
        // CarList needs at least MAX_NUMBER_PLAYERCARS entries, or indexing it goes out of range.
        while (i < BagConstants.MAX_NUMBER_PLAYERCARS)
        {
            if (i > 0)
            {
                CarList[i - 1].SetActive(false);
            }
            CarList[i].SetActive(true);
            // Waiting for the end of the frame lets the newly shown car render before the capture.
            yield return new WaitForEndOfFrame();
            zzTransparencyCapture.captureScreenshot("playerCar" + (i + 1) + ".png");

            yield return new WaitForSeconds(0.55f);

            Destroy(CarInstance);

            i++;
        }
    }
}
