/*
 * Puts PNG files from the persistent data folder onto the ad buttons and shows them, one file per
 * button; extra files or extra buttons stay unused.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CustomAdsManager : MonoBehaviour
{
    [SerializeField] RawImage[] buttons;

    public void LoadButtonAdsAfterDownload()
    {
        string[] files = Directory.GetFiles(Application.persistentDataPath, "*.png");
        // The ordinal sort fixes which file goes to which button, with a.png before b.png.
        Array.Sort(files, StringComparer.Ordinal);
        for (int i = 0; i < files.Length && i < buttons.Length; i++)
        {
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(files[i]));
            buttons[i].texture = texture;
            buttons[i].gameObject.SetActive(true);
        }
    }
}
