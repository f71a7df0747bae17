/*
 * Recolors a renderer's texture by drawing it through a material that takes two colors and a mask
 * into a new render texture, then assigns that to the renderer's shared material. Awake keeps the
 * original texture, so each SetColor call redraws from it rather than from the previous result.
 */
using UnityEngine;

public class ParticleColor : MonoBehaviour {
    public Material modifyMaterial;
    public Texture maskTexture;

    private Texture mainTexture;
    void Awake()
    {
        // Read once, before any recolor replaces the material's texture.
        mainTexture = renderer.material.mainTexture;
    }

    void OnDestroy()
    {
        Resources.UnloadAsset(this.mainTexture);
        Resources.UnloadAsset(this.maskTexture);
        Util.ClearMemory();
    }

    public void SetColor(Color selfColor, Color theirColor)
    {
        modifyMaterial.SetColor("_MyColor", selfColor);
        modifyMaterial.SetColor("_TheirColor", theirColor);
        DoTextureModify();
    }

    public void DoTextureModify()
    {
        Material mat = renderer.sharedMaterial;
        modifyMaterial.SetTexture("_MainTex", mainTexture);
        modifyMaterial.SetTexture("_MaskTex", maskTexture);

        RenderTexture cls = new RenderTexture(1, 1, 0, RenderTextureFormat.ARGB32);
        cls.filterMode = FilterMode.Trilinear;
        // The texture is sized to the mask before first use, so the output matches the mask's
        // dimensions.
        cls.width = maskTexture.width;
        cls.height = maskTexture.height;
        RenderTexture.active = cls;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, maskTexture.width, maskTexture.height, 0);
        // Pixels left undrawn stay white with zero alpha.
        GL.Clear(true, true, new Color(1f, 1f, 1f, 0f));
        Graphics.DrawTexture(new Rect(0, 0, maskTexture.width, maskTexture.height), mainTexture, 0, 0, 0, 0, modifyMaterial);
        GL.PopMatrix();
        // Replaces the shared material's texture and releases the previous render texture.
        RenderTexture previous = mat.mainTexture as RenderTexture;
        mat.mainTexture = cls;
        // The check keeps the stored source texture from being destroyed.
        if (previous != null && previous != mainTexture)
        {
            previous.Release();
            Destroy(previous);
        }
        RenderTexture.active = null;
        // Unbinds the inputs once the draw is done.
        modifyMaterial.SetTexture("_MainTex", null);
        modifyMaterial.SetTexture("_MaskTex", null);
        Util.ClearMemory();
    }
}
