using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class TakeScreenshot : MonoBehaviour {

    // Use this for initialization
    void Start () {
        InputMaster.Register(InputActionType.Screenshot, OnTakeScreenshot);
	}

    private void OnTakeScreenshot() {
        StartCoroutine(ScreenshotEncode());
    }
    string GetFilename(string directory) {
        string fname;
        do {
            // The name has one-second resolution, so a second capture within the same second loops
            // here until the clock moves on and the name is free.
            string timestamp = "-" + string.Format("{0:yyyy-MM-dd_H-mm-ss}", DateTime.Now);
            fname = "Screenshot" + timestamp + ".png";
        } while (File.Exists(directory + fname));

        return fname;
    }
    /// <summary>
    /// A copy of the buffer in the graphics renderer. To be used as a source because this is our only protected
    /// access to it.
    /// </summary>
    /// <returns></returns>
    IEnumerator ScreenshotEncode() {
        // wait for graphics to render
        yield return new WaitForEndOfFrame();

        // create a texture to pass to encoding
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        // put buffer into texture
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        // Yielding a frame here splits the pixel read and the PNG encode across two frames.
        yield return null;

        // split the process up--ReadPixels() and the GetPixels() call inside of the encoder are both pretty heavy
        byte[] bytes = texture.EncodeToPNG();

        // Resolves to a Screenshots folder beside the Assets folder; CreateDirectory does nothing
        // if it already exists.
        string directory = Application.dataPath + "/../Screenshots/";
        Directory.CreateDirectory(directory);
        string filePath = directory + GetFilename(directory);
        // save our image
        File.WriteAllBytes(filePath, bytes);

        // The texture is created per capture and is destroyed here once its bytes are written.
        DestroyObject(texture);
        if (audio) {
            audio.Play();
        }
    }
}
