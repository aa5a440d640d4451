/*
 * Captures the main camera view with an alpha channel by rendering it twice, once over black and
 * once over white. capture switches the camera to a solid-colour clear and reads each pass into a
 * texture. Each black-pass pixel that is not clear is rebuilt with getColor and written into the
 * white-pass texture. The camera's settings are then restored. captureScreenshot covers the whole
 * screen and can save the result as a PNG file.
 */
using UnityEngine;
using System;
using System.IO;

public class zzTransparencyCapture {

    public static Texture2D capture(Rect pRect) {

        Camera  lCamera = Camera.main;

        Texture2D   lResult;

        // Saved so the camera's own clear settings can be restored after both passes.
        CameraClearFlags    lClearFlags = lCamera.clearFlags;

        Color               lBackgroundColor = lCamera.backgroundColor;


        lCamera.clearFlags = CameraClearFlags.SolidColor;

        lCamera.backgroundColor = Color.black;

        lCamera.Render();      

        Texture2D   lColorWhenBlack = captureView(pRect);


        lCamera.backgroundColor = Color.white;

        lCamera.Render();

        Texture2D   lColorWhenWhite = captureView(pRect);


        for (int i = 0; i < lColorWhenWhite.width; i++) {

            for (int j = 0; j < lColorWhenWhite.height; j++) {

                Color   lColor = lColorWhenBlack.GetPixel(i, j);

                Color   lColorWhite = lColorWhenWhite.GetPixel(i, j);

                // Where the black-pass pixel equals Color.clear, the white-pass value is kept as
                // it was read.
                if (lColor != Color.clear) {

                    lColorWhenWhite.SetPixel(i, j, getColor(lColor, lColorWhite));
                }

            }

        }

        lColorWhenWhite.Apply ();

        lResult = lColorWhenWhite;


        // Only the white-pass texture is returned, so the caller owns it and must destroy it.
        UnityEngine.Object.DestroyImmediate(lColorWhenBlack);

        lCamera.backgroundColor = lBackgroundColor;

        lCamera.clearFlags = lClearFlags;


        return lResult;

    }


    public static Texture2D captureScreenshot() {

        return capture(new Rect(0.0f, 0.0f, Screen.width, Screen.height));

    }


    public static void captureScreenshot(string pFileName) {

        Texture2D lTemp = captureScreenshot();

        try {

            using (FileStream fs = new FileStream(pFileName, FileMode.Create)) {

                BinaryWriter binary = new BinaryWriter(fs);

                binary.Write(lTemp.EncodeToPNG());

            }


        } finally {

            UnityEngine.Object.DestroyImmediate(lTemp);

        }

    }

    private static Color getColor(Color pColorWhenBlack, Color pColorWhenWhite) {

        // Alpha comes from the red channel only. Red 0.3 on black and 0.7 on white gives 1 + 0.3 -
        // 0.7 = 0.6, and colour 0.3 / 0.6 = 0.5. Identical values on both backgrounds give alpha
        // 1. A pixel that shows only the background (black, then white) gives alpha 0 and is clear.
        float   lAlpha = getAlpha(pColorWhenBlack.r, pColorWhenWhite.r);

        if (lAlpha <= 0.0f) {

            return Color.clear;
        }


        return new Color(pColorWhenBlack.r / lAlpha, pColorWhenBlack.g / lAlpha, pColorWhenBlack.b / lAlpha, lAlpha);

    }


    private static float getAlpha(float pColorWhenZero, float pColorWhenOne) {

        // Alpha is 1 minus how much the pixel brightened when the background changed from black to
        // white.
        return 1.0f + pColorWhenZero - pColorWhenOne;

    }

    private static Texture2D captureView(Rect pRect) {

        Texture2D   lResult = new Texture2D((int) pRect.width, (int) pRect.height, TextureFormat.ARGB32, false);

        // Reads the active render target. It is called right after Render, so it captures that
        // pass.
        lResult.ReadPixels(pRect, 0, 0, false);

        return lResult;

    }
}
