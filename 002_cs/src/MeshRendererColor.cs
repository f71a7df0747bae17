/*
 * Recolors a renderer's texture by drawing it through modifyMaterial, which takes the main
 * texture, the mask texture and two colors. The result goes into a new mask-sized RenderTexture
 * that becomes the shared material's main texture. Results are cached per self color, so a
 * repeated color reuses the stored texture instead of drawing again. RenderColor picks the color
 * pair from the faction and applies it to each instance under a parent. OnDestroy destroys the
 * cached textures and unloads the source assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshRendererColor : MonoBehaviour {
    public Material modifyMaterial;
    public Texture maskTexture;

    private Texture mainTexture;

    /// <summary>
    /// Keyed by self color only, so a later call with the same self color but another theirColor
    /// gets the first stored texture.
    /// </summary>
    private Dictionary<Color, Texture> cacheTexs;

    void Awake()
    {
        cacheTexs = new Dictionary<Color, Texture>();
        mainTexture = renderer.material.mainTexture;
    }

    void OnDestroy()
    {
        var itr = cacheTexs.GetEnumerator();
        while (itr.MoveNext()) {
            Destroy(itr.Current.Value);
        }

        cacheTexs.Clear();

        Resources.UnloadAsset(this.mainTexture);
        Resources.UnloadAsset(this.maskTexture);
        Util.ClearMemory();
    }

    public void SetColor(Color selfColor, Color theirColor)
    {
        // Null until Awake has run; the call then does nothing.
        if (cacheTexs == null)
            return;

        modifyMaterial.SetColor("_MyColor", selfColor);
        modifyMaterial.SetColor("_TheirColor", theirColor);
        if (!cacheTexs.ContainsKey(selfColor))
        {
            // DoTextureModify already assigns the new texture to the material, so only the cache
            // entry is added here.
            var tex = DoTextureModify();
            cacheTexs.Add(selfColor, tex);
        }
        else
        {
            renderer.sharedMaterial.mainTexture = cacheTexs[selfColor];
        }
    }

    public Texture DoTextureModify()
    {
        Material mat = renderer.sharedMaterial;
        modifyMaterial.SetTexture("_MainTex", mainTexture);
        modifyMaterial.SetTexture("_MaskTex", maskTexture);

        // Created at 1x1, then resized to the mask's size before it is made active, so the mask,
        // not the main texture, sets the output resolution.
        RenderTexture cls = new RenderTexture(1, 1, 0, RenderTextureFormat.ARGB32);
        cls.filterMode = FilterMode.Trilinear;
        cls.width = maskTexture.width;
        cls.height = maskTexture.height;
        RenderTexture.active = cls;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, maskTexture.width, maskTexture.height, 0);
        GL.Clear(true, true, new Color(1f, 1f, 1f, 0f));
        Graphics.DrawTexture(new Rect(0, 0, maskTexture.width, maskTexture.height), mainTexture, 0, 0, 0, 0, modifyMaterial);
        GL.PopMatrix();
        mat.mainTexture = cls;
        RenderTexture.active = null;
        modifyMaterial.SetTexture("_MainTex", null);
        modifyMaterial.SetTexture("_MaskTex", null);

        return cls;
    }

    public static void RenderColor(int factionId, Transform parent)
    {
        Color selfColor;
        Color theirColor;
        // The controlled player's faction gets its own color as self; every other faction gets the
        // pair swapped, so all of them share the enemy color.
        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            selfColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
        else
        {
            selfColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            theirColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
        MeshRendererColor[] meshColors = parent.GetComponentsInChildren<MeshRendererColor>();
        for (int i = 0, iMax = meshColors.Length; i < iMax; i++)
        {
            meshColors[i].SetColor(selfColor, theirColor);
        }
    }
}
