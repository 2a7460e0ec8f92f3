/*
 * Copies a render texture's pixels into a new Texture2D by making it the active target, reading
 * it, then restoring the earlier target.
 */
using UnityEngine;

public static class CommonMethodsVisual
{
    public static Texture2D GetTexture2D(RenderTexture renderTexture)
    {
        // The target active before the call is saved here and put back after the read.
        RenderTexture previous = RenderTexture.active;
        RenderTexture.active = renderTexture;
        Texture2D texture = new Texture2D(renderTexture.width, renderTexture.height);
        texture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        texture.Apply();
        RenderTexture.active = previous;
        return texture;
    }
}
