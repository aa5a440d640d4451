using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShot : MonoBehaviour
{
    int count;

    void Update()
    {
    }

    /// <summary>
    /// Saves the whole screen as weapon-&lt;WeaponCode&gt;.png in the folder above Assets and
    /// overwrites any file of that name; RGB24 keeps no alpha.
    /// </summary>
    public IEnumerator ScreenshotEncode(string WeaponCode, float weaponWidth, float weaponHeight)
    {
        // wait for graphics to render
        yield return new WaitForEndOfFrame();

        // create a texture to pass to encoding
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        // put buffer into texture
        texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);

        texture.Apply();
         yield return 0;
        // encode texture into PNG
        byte[] bytes = texture.EncodeToPNG();
        // save the PNG
        System.IO.File.WriteAllBytes(Application.dataPath + "/../weapon-" + WeaponCode + ".png", bytes);

        count++;
        // destroy temporary texture
        Object.DestroyObject(texture);
    }
}
