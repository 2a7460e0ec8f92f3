/*
 * Renders the main camera once into a temporary render texture with the BlurOptimized effect
 * switched on, copies the result into a Texture2D, and shows it as a blurred backdrop on two raw
 * images and a multiply material. The first blur runs one frame after Start. Later blurs run
 * whenever OnBlurNeedRefresh is invoked while this component is enabled. Disabling unsubscribes,
 * clears the image and frees the current render texture and Texture2D.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class BackgroundBlur : MonoBehaviour
{
    /// <summary>
    /// Screen DPI at or below this value renders at full resolution; higher DPI divides the render
    /// size, as GetScaler shows.
    /// </summary>
    const float REFERENCED_DPI = 150;

    [SerializeField] RawImage rawImage;
    [SerializeField] RawImage multiplyImage;
    [SerializeField] Material multiplyMaterial;
    [SerializeField] GameObject noBackground;
    [SerializeField] RenderTexture renderTexture;
    [SerializeField] Texture2D texture;

    /// <summary>
    /// Starting with an empty lambda means any caller can invoke the event without a null check,
    /// even when no instance is subscribed.
    /// </summary>
    public static Action OnBlurNeedRefresh = () => { };

    void Awake()
    {
        noBackground.SetActive(false);
    }
    
    void Start()
    {
        StartCoroutine(MakeBlurWithDelay());
    }

    void OnEnable()
    {
        OnBlurNeedRefresh += MakeBlur;
    }

    void OnDisable()
    {
        OnBlurNeedRefresh -= MakeBlur;
        rawImage.texture = null;
        RenderTexture.ReleaseTemporary(renderTexture);
        DestroyImmediate(texture, true);
        texture = null;
    }

    IEnumerator MakeBlurWithDelay()
    {
        // Yields one frame, so the first render happens after every Start in that frame has run.
        yield return null;
        MakeBlur();
    }

    /// <summary>
    /// Each call takes a new temporary render texture and a new Texture2D and releases the previous
    /// ones; the last ones are released in OnDisable.
    /// </summary>
    public void MakeBlur()
    {
        RenderTexture.ReleaseTemporary(renderTexture);
        DestroyImmediate(texture, true);
        // A screen of 1920x1080 at 300 DPI gives a scaler of 2, so the temporary texture is
        // 960x540 with a 24-bit depth buffer.
        float scaler = GetScaler();
        renderTexture = RenderTexture.GetTemporary((int)(Screen.width / scaler), (int)(Screen.height / scaler), 24);
        BlurOptimized blur = Singleton<PrefabReferences>.Instance.Camera.GetComponentInChildren<BlurOptimized>(true);
        // The camera is pointed at the texture only for this manual Render and reset below;
        // otherwise it would keep drawing into the texture instead of the screen.
        Singleton<PrefabReferences>.Instance.Camera.targetTexture = renderTexture;
        // The blur is enabled only around this single render, so normal frames are drawn without
        // it.
        blur.enabled = true;
        Singleton<PrefabReferences>.Instance.Camera.Render();
        this.texture = CommonMethodsVisual.GetTexture2D(renderTexture);
        blur.enabled = false;
        Singleton<PrefabReferences>.Instance.Camera.targetTexture = null;
        SetTexture(texture);
        // This object is hidden in Awake and shown only once a blurred texture exists.
        noBackground.SetActive(true);
    }

    void SetTexture(Texture2D texture)
    {
        rawImage.texture = texture;
        // Greys the raw image to about 64% brightness on each channel.
        rawImage.color = new Color(163/255f, 163/255f, 163/255f);
        multiplyImage.gameObject.SetActive(true);
        multiplyImage.texture = texture;
        multiplyMaterial.SetTexture("_MainTex", texture);
    }

    float GetScaler()
    {
        // Values below the reference DPI are clamped, so dpiAboveReference is never negative and
        // the scaler is never below 1; at 225 DPI it is 75, giving 1.5.
        float dpiAboveReference = Mathf.Max(Screen.dpi, REFERENCED_DPI) - REFERENCED_DPI;
        return 1 + dpiAboveReference / REFERENCED_DPI;
    }
}
