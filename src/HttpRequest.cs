/*
 * Fetches one URL with WWW in a coroutine, waiting until it finishes or the timeout passes in
 * unscaled time. It then stores the bytes or an error in the p_ properties before raising
 * OnRequestFinished, so handlers can read them.
 */
using System;
using System.Collections;
using UnityEngine;

public class HttpRequest : MonoBehaviour
{
    public enum RequestError
    {
        NONE,
        OTHER
    }

    public Action OnRequestFinished = () => { };

    public RequestError p_error { get; private set; }
    public string p_errorMessage { get; private set; }
    public byte[] p_fileData { get; private set; }

    public void SendRequest(string url, float timeoutSeconds)
    {
        StartCoroutine(Request(url, timeoutSeconds));
    }

    IEnumerator Request(string url, float timeoutSeconds)
    {
        WWW www = new WWW(url);
        // With a timeout of 10 started at unscaled time 3, the deadline is 13.
        float endTime = Time.unscaledTime + timeoutSeconds;
        while (!www.isDone && Time.unscaledTime < endTime)
            yield return null;

        // A timeout is checked first, then an error text, and only then is the download taken as a
        // success.
        if (!www.isDone)
            SetResult(RequestError.OTHER, "Request timed out: " + url, null);
        else if (!string.IsNullOrEmpty(www.error))
            SetResult(RequestError.OTHER, www.error, null);
        else
            SetResult(RequestError.NONE, null, www.bytes);
        OnRequestFinished();
    }

    void SetResult(RequestError error, string errorMessage, byte[] fileData)
    {
        p_error = error;
        p_errorMessage = errorMessage;
        p_fileData = fileData;
    }
}
