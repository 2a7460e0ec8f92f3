/*
 * Connects to PlayFab after startup and downloads content files to the persistent data path. On
 * non-TV platforms Update schedules LoadContent three seconds in, which adds an HttpRequest
 * component, hooks SaveImageOnDisc to it and logs in with the device identifier. A successful
 * login fetches title data, raises OnPlayFabLoggedIn and, where downloads are supported, fetches
 * the content list. When the stored content version differs, items are downloaded one at a time:
 * Update requests a URL, the HTTP request fetches it, and SaveImageOnDisc writes the file,
 * advances contentIndex and re-arms canDownloadContent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.AdminModels;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class PlayFabManager : Singleton<PlayFabManager>
{

    private string PlayFabId;
    private bool isImageDownloaded;
    /// <summary>
    /// Starts as an empty delegate, so invoking it needs no null check even with no subscribers.
    /// </summary>
    public static System.Action OnPlayFabLoggedIn = () => { };

    public bool adWasShown { get; set; }

    #region 

    /// <summary>
    /// howManyLoad counts files written successfully; imageQuantity is the number of items in the
    /// content list.
    /// </summary>
    private int howManyLoad, imageQuantity;
    [SerializeField] private string Key;
    string contentVersionKey = "Version";
    string notificationConfigJSON = "NotificationConfigJSON";
    List<ContentInfo> contentInfoList;
    HttpRequest fileRequest;
    int contentIndex;
    /// <summary>
    /// canDownloadContent gates the next download in Update; startDownload makes LoadContent get
    /// scheduled once; downloadSupport is false on low-end devices.
    /// </summary>
    bool canDownloadContent, startDownload, downloadSupport;
    private bool testMode = true;

    #endregion

    #region PlayFab example

    public string notificationJSONString
    {
        get {
            // Null when notifications are off in GTMParameters, even if a JSON string is stored.
            return GTMParameters.EnableNotifications ? PlayerPrefsAdapter.NotificationJSONString : null;
        }
    }

    protected override void Awakened()
    {
        canDownloadContent = false;
        startDownload = false;
        adWasShown = false;
    }

    void Start()
    {
        // Set before LoadContent can run three seconds later, so login callbacks see the final
        // value.
        downloadSupport = !QualityManager.isLowendDevice;
    }

    private void StartLoadPlayFab()
    {
    }
    private void LoadContent()
    {
        // Only LoadContent creates fileRequest, so every download depends on it having run first.
        fileRequest = gameObject.AddComponent<HttpRequest>();
        fileRequest.OnRequestFinished += SaveImageOnDisc;
    contentIndex = 0;
    howManyLoad = 0;

    IsLoadFirstTime();

    LoginToPlayFab();
    }

    private void Update()
    {
        if (!PlatformRecognition.IsTV && !startDownload)
        {
            startDownload = true;
            // Invoke finds the method by its name string, so renaming LoadContent stops it from
            // being called.
            Invoke("LoadContent", 3);
        }

        if (canDownloadContent)
        {
            // Clearing the flag before the request keeps Update from asking for the same item
            // again on following frames; an index past the last item ends the loop.
            if (contentIndex <= contentInfoList.Count - 1)
            {
                canDownloadContent = false;
                GetContentDownloadURL(contentInfoList.ElementAt(contentIndex).Key);
            }
        }
    }

    private bool IsLoadFirstTime()
    {
        // True only when both stored strings are empty, meaning nothing from PlayFab has been
        // saved yet.
        if (PlayerPrefsAdapter.GamesInfoJSON == string.Empty && PlayerPrefsAdapter.PlayFabJsonString == string.Empty)
        {
            return true;
        }
        return false;
    }

    public void LoginToPlayFab()
    {
        // testMode starts true, so debug builds use the test title settings and release builds the
        // production ones.
        if (testMode && Debug.isDebugBuild)
        {
            PlayFabSettings.TitleId = "<TEST_TITLE_ID>";
            PlayFabSettings.DeveloperSecretKey = "<TEST_DEVELOPER_SECRET_KEY>";
        }
        else
        {
            PlayFabSettings.TitleId = "<TITLE_ID>";
            PlayFabSettings.DeveloperSecretKey = "<DEVELOPER_SECRET_KEY>";
        }
        string id = DeviceIdentifier.generateDeviceUniqueIdentifier(false);
        Login(PlayFabSettings.TitleId, id);
    }

    /* login to PlayFab via custom ID */
    public void Login(string titleId, string customID)
    {
        // CreateAccount makes the first login from a device create its account, keyed by the
        // device identifier.
        var request = new LoginWithCustomIDRequest
        {
            TitleId = titleId,
            CreateAccount = true,
            CustomId = customID
        };
        PlayFabClientAPI.LoginWithCustomID(request, result => {
            GetGamesInfo();
            OnPlayFabLoggedIn();
            if (downloadSupport)
            {
                GetContentListJSON();
            }
            
        }, error => {
            Debug.Log("Error logging in player with custom ID:");
            Debug.Log(error.ErrorMessage);
        });
    }

    /* - GAME CONTENT - */
    private void GetContentDownloadURL(string key)
    {
        // Errors only log a warning; canDownloadContent then stays false, so no later item is
        // requested.
        PlayFabClientAPI.GetContentDownloadUrl(new GetContentDownloadUrlRequest { Key = key }, OnGetContentDownloadURLSuccess, OnPlayFabError);
    }

    void OnGetContentDownloadURLSuccess(GetContentDownloadUrlResult result)
    {
        Debug.Log(string.Format("Endpoint URL Recieved: {0}", result.URL));
        // The request comes back on the result, which is how the content key reaches GetFile.
        GetContentDownloadUrlRequest request = (GetContentDownloadUrlRequest)result.Request;
        GetFile(result.URL, request.Key);
    }

    public void GetFile(string URL, string fileName)
    {
        // The download finishes in SaveImageOnDisc through the OnRequestFinished hook set in
        // LoadContent.
        fileRequest.SendRequest(URL, 60);
    }

    void LoadButtonAfterDownload()
    {
        // Fires only when every item was written, e.g. 3 of 3; any failed write keeps howManyLoad
        // below imageQuantity.
        if (howManyLoad == imageQuantity)
        {
            FindObjectOfType<CustomAdsManager>().LoadButtonAdsAfterDownload();
        }
    }

    void OnPlayFabError(PlayFabError error)
    {
        Debug.LogWarning(string.Format("ERROR: [{0}] -- {1}", error.Error, error.ErrorMessage));
    }

    void GetContentListJSON()
    {
        GetContentListRequest request = new GetContentListRequest();
        PlayFabAdminAPI.GetContentList(request, OnGetContentListSuccess, OnPlayFabError);
    }
    void OnGetContentListSuccess(GetContentListResult result)
    {
        // PlayFabVersion is written by OnGetTitleDataSuccess; the check uses whatever value is
        // stored when this response arrives, and equal versions mean nothing is downloaded.
        if (PlayerPrefsAdapter.PlayFabContentVersion != PlayerPrefsAdapter.PlayFabVersion)
        {
            PlayerPrefsAdapter.PlayFabContentVersion = PlayerPrefsAdapter.PlayFabVersion;
            PlayerPrefsAdapter.PlayFabJsonString = PlayFab.SimpleJson.SerializeObject(result);

            imageQuantity = result.Contents.Count;

            contentInfoList = new List<ContentInfo>();

            foreach (ContentInfo content in result.Contents)
            {
                contentInfoList.Add(content);
            }
            canDownloadContent = true;
        }
    }

    void SaveImageOnDisc()
    {
        string _errorMessage = fileRequest.p_errorMessage;
        bool _success = fileRequest.p_error == HttpRequest.RequestError.NONE;
        HttpRequest.RequestError _error = fileRequest.p_error;

        try
        {
            if (_success)
            {
                // Saves under the key's part from the first '/' on, e.g. key "ads/banner.png"
                // becomes persistentDataPath + "/banner.png"; a key without '/' makes Substring
                // throw, which the catch turns into a logged failure.
                System.IO.File.WriteAllBytes(Application.persistentDataPath + contentInfoList.ElementAt(contentIndex).Key.Substring(contentInfoList.ElementAt(contentIndex).Key.IndexOf('/')), fileRequest.p_fileData);
                Debug.Log(contentInfoList.ElementAt(contentIndex).Key);
                howManyLoad++;
                LoadButtonAfterDownload();
            }
        }

        catch (System.Exception ex)
        {
            _success = false;
            _errorMessage = ex.Message;
        }


        if (!_success)
        {
            _error = HttpRequest.RequestError.OTHER;
            Debug.LogWarning(_errorMessage);
        }
        // Advancing and re-arming happen on success and failure alike, so a failed item is
        // skipped, not retried.
        contentIndex++;
        canDownloadContent = true;
    }

    void GetGamesInfo()
    {
        GetTitleDataRequest request = new GetTitleDataRequest();
        List<string> keys = new List<string>();
        keys.Add(Key);
        keys.Add(contentVersionKey);
        keys.Add(notificationConfigJSON);
        request.Keys = keys;
        PlayFabClientAPI.GetTitleData(request, OnGetTitleDataSuccess, OnPlayFabError);
    }

    void OnGetTitleDataSuccess(GetTitleDataResult result)
    {
        if (downloadSupport)
        {
            // Indexing result.Data throws KeyNotFoundException if a requested key is absent from
            // the title data.
            if (PlayerPrefsAdapter.GamesInfoJSON != result.Data[Key])
            {
                PlayerPrefsAdapter.GamesInfoJSON = result.Data[Key];
            }

            if (PlayerPrefsAdapter.PlayFabVersion != result.Data[contentVersionKey])
            {
                PlayerPrefsAdapter.PlayFabVersion = result.Data[contentVersionKey];
            }
        }

        // Notification JSON is stored whatever downloadSupport is.
        if (PlayerPrefsAdapter.NotificationJSONString != result.Data[notificationConfigJSON])
        {
            PlayerPrefsAdapter.NotificationJSONString = result.Data[notificationConfigJSON];
        }
    }
    #endregion
}
