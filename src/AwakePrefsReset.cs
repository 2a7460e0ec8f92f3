/*
 * Wipes saved progress on Awake by deleting all PlayerPrefs keys and the data file whose name is
 * appended to the persistent data path.
 */
using UnityEngine;
using System.IO;

public class AwakePrefsReset : MonoBehaviour
{
    private void Awake()
    {
        PlayerPrefs.DeleteAll();
        File.Delete(Application.persistentDataPath + "dataStuff.myData");
    }
}
