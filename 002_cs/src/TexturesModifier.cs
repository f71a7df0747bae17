/*
 * Recolors game textures at runtime by drawing each source texture through a masking material into
 * a new RenderTexture, which then replaces the material's main texture. Start runs ModifyTextures,
 * which picks own and enemy colors from battle or map data and walks the configured modifications.
 * When a loader instance exists, Start also runs ModifySoldiersTextures, which builds one
 * recolored soldier texture per faction entry. DrawToTarget renders one modification, adds a level
 * overlay in 1v1 level battles, and calls DrawSkin to stamp skin images at atlas element
 * positions. The static IsDone flag reports when ModifyTextures has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;
using System.IO;
using cs;
using System.Linq;

public class TexturesModifier : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, unless Disable makes OnDestroy return early.
    /// </summary>
    public static TexturesModifier Instance;
    /// <summary>
    /// False while modification runs. Set true at the end of ModifyTextures, or right away in Start
    /// when DisableModification is set.
    /// </summary>
    public static bool IsDone;

    /// <summary>
    /// Static, so values outlive this component. Created lazily by SetAddonProperty; until then
    /// GetAddonProperty returns an empty string.
    /// </summary>
    private static Dictionary<string, string> s_addonProperties;

    /// <summary>
    /// Holds the values that DrawSkin substitutes for {key} placeholders in skin names.
    /// </summary>
    private static Dictionary<string, string> s_skinProperties;

    public bool DisableModification;
    public bool DisableSkin;

    /// <summary>
    /// Swapped onto RenderToTextureMaterial only for the duration of DrawSkin, then the previous
    /// shader is restored.
    /// </summary>
    public Shader SkinShader; 

    public List<TextureModification> Modifications;
    /// <summary>
    /// Shared by every draw: _MyColor, _TheirColor, _MainTex and _MaskTex are set before each draw,
    /// and the texture slots are cleared afterwards.
    /// </summary>
    public Material RenderToTextureMaterial;
    public Material SoldierLevel;

    /// <summary>
    /// A 1x1 texture built in Start, used as the mask for modifications that have none.
    /// </summary>
    public Texture2D GreenTex;

    public bool WriteTexturesOnDisc = false;
    public bool Disable = false;
    public bool UnloadTexAtStart;
    public bool FullInspector;
    public int MySoldierLevel = 1;  //王牌士兵的等级（我方）
    public int OppoSoldierLevel = 1;//王牌士兵的等级（敌方）

    /// <summary>
    /// Not serialized. Together with UnloadTexAtStart it gates the pre-unload pass in
    /// ModifyTextures, which then sets it back to true.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public bool EnableTutoColor = true;

    void Awake()
    {
        Instance = this;
        IsDone = false;
    }

    // Use this for initialization
    void Start()
    {
        // Gives the Mercenary addon property a default value when it is not yet set.
        if (string.IsNullOrEmpty(GetAddonProperty("Mercenary")))
        {
            SetAddonProperty("Mercenary", "Mercenari_0004");
        }
        IsDone = false;
        // The last argument makes the texture linear, so the green value is not gamma converted.
        GreenTex = new Texture2D(1, 1, TextureFormat.RGBA32, false, true);
        GreenTex.SetPixel(0, 0, new Color(0.0f, 1.0f, 0.0f, 1.0f));
        if (!DisableModification)
        {
            StartCoroutine(ModifyTextures());
            //加载士兵皮肤
            if (TriVTriComLoader.Instance != null)
            {
                // The soldier pass needs SoldiersManager's batch dictionary and runs alongside
                // ModifyTextures; both coroutines use RenderToTextureMaterial.
                StartCoroutine(ModifySoldiersTextures(SoldiersManager.Instance.SpriteBatchInfosDic));
            }
        }
        else
        {
            // Nothing is recolored, but waiters are released at once.
            IsDone = true;
        }
    }

    /// <summary>
    /// 初始化士兵等级
    /// </summary>
    public void IniSoldierLevel(List<CSBattleCard> myList, List<CSBattleCard> oppoList)
    {
        // Scans both card lists for id 712. If several cards match, the last one wins; a null list
        // or no match leaves that side's level unchanged (default 1).
        if (myList != null)
        {
            for (int i = 0; i < myList.Count; i++)
            {
                CSBattleCard battleCard = myList[i];
                if (battleCard.Id == 712)
                {
                    MySoldierLevel = battleCard.Level;
                }
            }
        }
        if (oppoList != null)
        {
            for (int i = 0; i < oppoList.Count; i++)
            {
                CSBattleCard battleCard = oppoList[i];
                if (battleCard.Id == 712)
                {
                    OppoSoldierLevel = battleCard.Level;
                }
            }
        }
    }

    /// <summary>
    /// Reruns Awake and Start by hand so the instance re-registers and both coroutines start again
    /// after a load.
    /// </summary>
    public void ComputeModificationAfterLoading()
    {
        IsDone = false;
        Awake();
        Start();
    }

    /// <summary>
    /// With Disable set, it returns before unloading anything and before clearing Instance.
    /// </summary>
    void OnDestroy()
    {
        IsDone = false;
        if (Disable)
        {
            return;
        }
        if (Modifications != null)
        {
            foreach (TextureModification textureModification in Modifications)
            {
                DestroyTextureModification(textureModification);
            }
        }
        Instance = null;
    }

    private static void DestroyTextureModification(TextureModification textureModification)
    {
        // The material asset is unloaded only in player builds; its layer and mask are unloaded
        // whenever they are set.
        if (!Application.isEditor)
        {
            Resources.UnloadAsset(textureModification.MaterialToModify);
        }
        if (textureModification.Layer1 != null)
        {
            Resources.UnloadAsset(textureModification.Layer1);
        }
        if (textureModification.Mask != null)
        {
            Resources.UnloadAsset(textureModification.Mask);
        }
    }

    /// <summary>
    /// Builds one recolored soldier texture per dictionary entry, keyed by faction id. Allied AI
    /// factions get base color 0 and enemy AI get base color 1. Human allies take successive colors
    /// from index 0, and human enemies take them from index 3. For example, two human allies and
    /// one human enemy receive indexes 0, 1 and 3, in dictionary enumeration order. The "their"
    /// color is always the opposite base color.
    /// </summary>
    private IEnumerator ModifySoldiersTextures(Dictionary<int, SpriteBatchInfos> infosDic)
    {
        if (Disable)
            yield break;
        int myIndex = 0;
        int enemyIndex = 3;
        foreach (KeyValuePair<int, SpriteBatchInfos> infos in infosDic)
        {
            Color selfColor = Color.white;
            Color theirColor = Color.white;

            bool isEnemy = BattleDataCenter.Instance.IsEnemey(BattleDataCenter.Instance.CtrledPlayerFactionId, infos.Key);
            if (!isEnemy)
            {
                if (BattleDataCenter.Instance.GetBattleFieldPlayer(infos.Key).FactionsType == BattleDataCenter.EnumFactionsType.AI)
                {
                    selfColor = ColorTool.GetTriVTriBaseColorByIndex(0);
                }
                else
                {
                    selfColor = ColorTool.GetTriVTriColorByIndex(myIndex);
                    myIndex++;
                }
                theirColor = ColorTool.GetTriVTriBaseColorByIndex(1);
            }
            else
            {
                if (BattleDataCenter.Instance.GetBattleFieldPlayer(infos.Key).FactionsType == BattleDataCenter.EnumFactionsType.AI)
                {
                    selfColor = ColorTool.GetTriVTriBaseColorByIndex(1);
                }
                else
                {
                    selfColor = ColorTool.GetTriVTriColorByIndex(enemyIndex);
                    enemyIndex++;
                }
                theirColor = ColorTool.GetTriVTriBaseColorByIndex(0);
            }

            RenderToTextureMaterial.SetColor("_MyColor", selfColor);
            RenderToTextureMaterial.SetColor("_TheirColor", theirColor);

            // Reloaded on every pass because both textures are unloaded at the end of each
            // iteration.
            Texture2D Layer = Resources.Load("RuntimeModification/Textures/Soldiers") as Texture2D;
            Texture2D Mask = Resources.Load("RuntimeModification/Mask/AtlasMaskSoldiers") as Texture2D;

            RenderToTextureMaterial.SetTexture("_MainTex", Layer);
            RenderToTextureMaterial.SetTexture("_MaskTex", Mask);

            RenderTexture rt = new RenderTexture(Layer.width, Layer.height, 0, RenderTextureFormat.ARGB32);
            rt.filterMode = FilterMode.Trilinear;

            RenderTexture.active = rt;
            GL.PushMatrix();
            // Bottom is set to the height and top to 0, so pixel rectangles are measured from the
            // top-left corner.
            GL.LoadPixelMatrix(0, Layer.width, Layer.height, 0);
            // Clears to transparent white, so pixels the draw does not cover stay transparent.
            GL.Clear(true, true, new Color(1, 1, 1, 0));

            Graphics.DrawTexture(new Rect(0, 0, Layer.width, Layer.height), Layer, 0, 0, 0, 0, RenderToTextureMaterial);

            GL.PopMatrix();
            infos.Value.Material.mainTexture = rt;

            RenderTexture.active = null;

            // The source textures are no longer needed once the result lives in the render
            // texture.
            Resources.UnloadAsset(RenderToTextureMaterial.GetTexture("_MainTex"));
            Resources.UnloadAsset(RenderToTextureMaterial.GetTexture("_MaskTex"));

            RenderToTextureMaterial.SetTexture("_MainTex", null);
            RenderToTextureMaterial.SetTexture("_MaskTex", null);

            // Waits 20 ms between factions to spread the work over several frames.
            yield return new WaitForSeconds(0.02f);

        }
        yield return Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    private IEnumerator ModifyTextures()
    {
        Logger.Log("TIME Start textures modifier " + Time.realtimeSinceStartup, LogLevel.Debug, Predefine.LOG_FILETER_TIMER);
        float fStartModityTime = Time.realtimeSinceStartup;
        if (!Disable)
        {
            // In player builds, loads each ClearLayer, non-ShaderColor material and unloads its
            // current main texture before redrawing. Split('.')[0] removes the extension because
            // Resources.Load takes paths without one, so "Materials/Foo.mat" becomes
            // "Materials/Foo".
            if (UnloadTexAtStart && EnableTutoColor)
            {
                foreach (TextureModification textureModification in Modifications)
                {
                    if (!Application.isEditor && textureModification.ClearLayer && !textureModification.ShaderColor)
                    {
                        textureModification.MaterialToModify =
                            Resources.Load(textureModification.MaterialPath.Split('.')[0]) as Material;
                        Resources.UnloadAsset(textureModification.MaterialToModify.mainTexture);
                    }
                }
                Resources.UnloadUnusedAssets();

                yield return new WaitForSeconds(0.02f);
            }

            EnableTutoColor = true;

            Color selfColor;
            Color theirColor;

            // Inside a battle, colors come from the controlled faction. On a map that is not
            // player-created, the map's color index is own and the player color is enemy. In
            // player creation, the player color is own and GameTools.EnemyColor is enemy.
            if (CorePlayManager.Instance != null)
            {
                selfColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
                theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            }
            else
            {
                if (MapController.Instance.enterCreationType != MapController.EnumCreationType.PlayerCreation)
                {
                    selfColor = ColorTool.GetColorFromIndex(MapController.Instance.GetColorIndex());
                    theirColor = DataCenter.Instance.player.color;
                }
                else
                {
                    selfColor = DataCenter.Instance.player.color;
                    theirColor = GameTools.EnemyColor;
                }
            }

            // Adds up the widths of unloaded layers. When the total reaches 2048, unused assets
            // are freed, the game waits 80 ms and the count resets. For example, four 512-wide
            // layers trigger one flush.
            int textureIndex = 0;

            foreach (TextureModification textureModification in Modifications)
            {
                if (!textureModification.Enabled)
                {
                    continue;
                }

                // ShaderColor modifications only tint the material color and are never rendered.
                if (textureModification.ShaderColor)
                {
                    textureModification.MaterialToModify =
                        Resources.Load(textureModification.MaterialPath.Split('.')[0]) as Material;
                    textureModification.MaterialToModify.color = !textureModification.Enemy
                        ? selfColor
                        : theirColor;
                }
                else
                {
                    // Enemy textures swap the two colors, so their own-color areas show the enemy
                    // color.
                    if (textureModification.Enemy)
                    {
                        RenderToTextureMaterial.SetColor("_MyColor", theirColor);
                        RenderToTextureMaterial.SetColor("_TheirColor", selfColor);
                    }
                    else
                    {
                        RenderToTextureMaterial.SetColor("_MyColor", selfColor);
                        RenderToTextureMaterial.SetColor("_TheirColor", theirColor);
                    }

                    if (textureModification.Mask == null)
                    {
                        textureModification.Mask = GreenTex;
                    }
                    DrawToTarget(textureModification);

                    // In player builds, the layer and mask are unloaded as soon as the result has
                    // been drawn.
                    if (!Application.isEditor && textureModification.ClearLayer && !textureModification.ShaderColor)
                    {
                        if (textureModification.Layer1 != null)
                        {
                            textureIndex += (textureModification.Layer1.width);
                        }
                        Resources.UnloadAsset(textureModification.Layer1);
                        textureModification.Layer1 = null;

                        Resources.UnloadAsset(textureModification.Mask);
                        textureModification.Mask = null;

                        if (textureIndex >= 2048)
                        {
                            textureIndex = 0;
                            Resources.UnloadUnusedAssets();
                            yield return new WaitForSeconds(0.08f);
                        }
                    }
                }
            }

            // Clears the shared material's slots so it holds no reference to the last source
            // textures.
            Resources.UnloadAsset(RenderToTextureMaterial.GetTexture("_MainTex"));
            Resources.UnloadAsset(RenderToTextureMaterial.GetTexture("_MaskTex"));

            RenderToTextureMaterial.SetTexture("_MainTex", null);
            RenderToTextureMaterial.SetTexture("_MaskTex", null);

            // A second pass unloads any layer or mask still held by enabled ClearLayer
            // modifications.
            foreach (TextureModification textureModification in Modifications)
            {
                if (!textureModification.Enabled)
                {
                    continue;
                }

                if (!Application.isEditor && textureModification.ClearLayer)
                {
                    if (textureModification.Layer1 != null)
                    {
                        Resources.UnloadAsset(textureModification.Layer1);
                    }
                    if (textureModification.Mask != null)
                    {
                        Resources.UnloadAsset(textureModification.Mask);
                    }
                }
            }
            yield return Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        // Set even when Disable skipped all the work.
        IsDone = true;
        // Reports the elapsed time under a name that includes the modification count, such as
        // "TextureModification_12".
        GameKernel.Get<TalkingDataSystem>().OnEvent_Eclapse("TextureModification_" + Modifications.Count, Time.realtimeSinceStartup - fStartModityTime);
        Logger.Log("TIME End textures modifier " + Time.realtimeSinceStartup, LogLevel.Debug, Predefine.LOG_FILETER_TIMER);
    }

    /// <summary>
    /// Layer1 is taken from the material's current main texture. After a previous run that texture
    /// is the RenderTexture, so the "as Texture2D" cast gives null and the layer is reloaded from
    /// Layer1Path. The mask is always reloaded from MaskPath.
    /// </summary>
    private void DrawToTarget(TextureModification modification)
    {
        if (modification.MaterialToModify == null)
        {
            modification.MaterialToModify = Resources.Load(modification.MaterialPath.Split('.')[0]) as Material;
        }
        modification.Layer1 = modification.MaterialToModify.mainTexture as Texture2D;

        if (modification.Layer1 == null)
        {
            modification.Layer1 = Resources.Load(modification.Layer1Path.Split('.')[0]) as Texture2D;
            if (modification.Layer1 == null)
                Logger.Log("probleme " + modification.Layer1Path, LogLevel.Info, "TexturesModifier");
        }

        modification.Mask = Resources.Load(modification.MaskPath.Split('.')[0]) as Texture2D;
        RenderToTextureMaterial.SetTexture("_MainTex", modification.Layer1);
        RenderToTextureMaterial.SetTexture("_MaskTex", modification.Mask);

        if (modification.Layer1 == null)
            Logger.Log("layer1 == null " + modification.Layer1Path, LogLevel.Info, "TexturesModifier");

        RenderTexture rt = new RenderTexture(modification.Layer1.width, modification.Layer1.height, 0, RenderTextureFormat.ARGB32);
        rt.filterMode = FilterMode.Trilinear;

        RenderTexture.active = rt;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, modification.Layer1.width, modification.Layer1.height, 0);
        GL.Clear(true, true, new Color(1, 1, 1, 0));

        Graphics.DrawTexture(new Rect(0, 0, modification.Layer1.width, modification.Layer1.height), modification.Layer1, 0, 0, 0, 0, RenderToTextureMaterial);
        //士兵等级
        if (BattleDataCenter.Instance.BattleMode == BattleDataCenter.EnumBattleMode.Level1V1 && modification.Name == "Soldiers")
        {
            int Level = 1;
            if (!modification.Enemy)
            {
                Level = MySoldierLevel;
            }
            else
            {
                Level = OppoSoldierLevel;
            }
            Texture2D levelTexture = Resources.Load<Texture2D>("RuntimeModification/Textures/Soldiers_0000" + Level);
            SoldierLevel.SetTexture("_MainTex", levelTexture);
            Graphics.DrawTexture(new Rect(0, 0, levelTexture.width, levelTexture.height), levelTexture, 0, 0, 0, 0, SoldierLevel);
            SoldierLevel.SetTexture("_MainTex", null);
            Resources.UnloadAsset(levelTexture);
        }
        // Skins are drawn with SkinShader while the render texture is still active and the pixel
        // matrix is still pushed.
        Shader previousShader = RenderToTextureMaterial.shader;
        RenderToTextureMaterial.shader = SkinShader;
        DrawSkin(modification, rt);
        RenderToTextureMaterial.shader = previousShader;

        GL.PopMatrix();
        // The material now shows the render texture, which is why a later run cannot read its main
        // texture back as a Texture2D.
        if (modification.MaterialToModify != null)
        {
            modification.MaterialToModify.mainTexture = rt;
        }
        RenderTexture.active = null;
    }

    private void DrawSkin(TextureModification modification, RenderTexture rt)
    {
        // Nothing is drawn when the modification has no skins or DisableSkin is set.
        if (modification.Skins.Count > 0 && !DisableSkin)
        {
            SpriteBatchInfos infos = SpriteManager.Instance.GetSpriteBatchInfos(modification.Name);
            foreach (TextureSkinPair skin in modification.Skins)
            {
                if (skin.SkinName == String.Empty || skin.TextureName == String.Empty)
                    continue;

                // A "{key}" placeholder is replaced by s_skinProperties[key]. Text after the
                // closing brace is kept and text before the opening brace is dropped. For example,
                // "{Side}Knight" with Side set to "Red" becomes "RedKnight".
                string validSkinName = skin.SkinName;
                int beginHook = validSkinName.IndexOf('{');
                int endHook = validSkinName.IndexOf('}');

                if (beginHook > -1 && endHook > -1)
                {
                    string property = validSkinName.Substring(beginHook + 1, endHook - (beginHook + 1));
                    string properyValue = s_skinProperties[property];
                    validSkinName = properyValue + validSkinName.Substring(endHook + 1, validSkinName.Length - (endHook + 1));
                }

                // Skins whose atlas element or texture cannot be found are skipped. The mask comes
                // from the "Mask/" folder under the same name and may be null.
                exAtlas.Element element = infos.Atlas.elements.FirstOrDefault(x => x.name == skin.TextureName);
                if (element == null)
                    continue;

                var texture = Resources.Load<Texture2D>(validSkinName);
                var mask = Resources.Load<Texture2D>("Mask/" + validSkinName);

                if (texture == null)
                    continue;

                RenderToTextureMaterial.SetTexture("_MainTex", texture);
                RenderToTextureMaterial.SetTexture("_MaskTex", mask);

                // element.coords are used as fractions of the texture size with the origin at the
                // bottom, so they are converted to top-left pixels and then shifted by the trim
                // offset. For a 1024-pixel texture with coords.y 0.5 and height 0.25, posY is 1024
                // - 0.75*1024 = 256, minus trimRect.y.
                var posX = element.coords.x * rt.width - element.trimRect.x;
                var posY = (rt.height - (element.coords.y + element.coords.height) * rt.height) - element.trimRect.y;
                Graphics.DrawTexture(new Rect(posX, posY, texture.width, texture.height), texture, 0, 0, 0, 0, RenderToTextureMaterial);
                RenderToTextureMaterial.SetTexture("_MainTex", null);
                RenderToTextureMaterial.SetTexture("_MaskTex", null);

                Resources.UnloadAsset(texture);
                Resources.UnloadAsset(mask);
            }
        }
    }

    /// <summary>
    /// ReadPixels copies from the active render target, so the result is only meaningful while the
    /// modification's render texture is active.
    /// </summary>
    private void SaveScreenToFile(string fileName, TextureModification modification)
    {
        float time = Time.realtimeSinceStartup;
        Texture2D screenShot = new Texture2D(modification.Layer1.width, modification.Layer1.height, TextureFormat.ARGB32, false);
        screenShot.ReadPixels(new Rect(0, 0, modification.Layer1.width, modification.Layer1.height), 0, 0);
        screenShot.Apply();
        SaveTextureToFile(screenShot, fileName);
        GameObject.Destroy(screenShot);
        Logger.Log("save " + fileName + " TIME : " + (Time.realtimeSinceStartup - time), LogLevel.Info, "NONE");
    }

    /// <summary>
    /// 保存图片
    /// </summary>
    /// <param name="texture"></param>
    /// <param name="fileName"></param>
    private void SaveTextureToFile(Texture2D texture, string fileName)
    {
        // Writes the PNG under persistentDataPath; FileMode.Create overwrites any existing file.
        var bytes = texture.EncodeToPNG();
        using (var file = File.Open(Application.persistentDataPath + "/" + fileName, FileMode.Create))
        {
            Logger.Log(Application.persistentDataPath + "/" + fileName, LogLevel.Info, "NONE");
            var binary = new BinaryWriter(file);
            binary.Write(bytes);
        }
    }

    /// <summary>
    /// Adds the key or overwrites the existing value.
    /// </summary>
    public static void SetAddonProperty(string property, string value)
    {
        if (s_addonProperties == null)
        {
            s_addonProperties = new Dictionary<string, string>();
        }

        if (!s_addonProperties.ContainsKey(property))
        {
            s_addonProperties.Add(property, value);
        }
        else
        {
            s_addonProperties[property] = value;
        }
    }

    /// <summary>
    /// Returns an empty string only while the dictionary has never been created.
    /// </summary>
    public static string GetAddonProperty(string property)
    {
        if (s_addonProperties == null)
        {
            return string.Empty;
        }
        return s_addonProperties[property];
    }

    /// <summary>
    /// Adds the key or overwrites the existing value.
    /// </summary>
    public static void SetSkinProperty(string property, string value)
    {
        if (s_skinProperties == null)
        {
            s_skinProperties = new Dictionary<string, string>();
        }

        if (!s_skinProperties.ContainsKey(property))
        {
            s_skinProperties.Add(property, value);
        }
        else
        {
            s_skinProperties[property] = value;
        }
    }

    /// <summary>
    /// Returns an empty string only while the dictionary has never been created.
    /// </summary>
    public static string GetSkinProperty(string property)
    {
        if (s_skinProperties == null)
        {
            return string.Empty;
        }
        return s_skinProperties[property];
    }
}

/// <summary>
/// Serialized configuration: the paths are stored, while the NonSerialized assets are loaded from
/// them at runtime.
/// </summary>
[Serializable]
public class TextureModification : IComparable<TextureModification>
{
    [NonSerialized]
    public Material MaterialToModify;
    public string MaterialPath;

    [NonSerialized]
    public Texture2D Layer1;
    public string Layer1Path;

    [NonSerialized]
    public Texture2D Mask;
    public string MaskPath;
    public string OriginalMaskPath;

    public bool Enemy;
    public bool ShaderColor;

    [NonSerialized]
    public bool visible;

    public bool deleteConfirm;

    public List<TextureModificationAddon> Addons;

    public List<TextureSkinPair> Skins;

    public bool Enabled = true;

    public bool ClearLayer = true;

    /// <summary>
    /// Paths start empty rather than null, so Split can run on them.
    /// </summary>
    public TextureModification()
    {
        MaterialPath = string.Empty;
        Layer1Path = string.Empty;
        MaskPath = string.Empty;
    }

    /// <summary>
    /// Reads Layer1's asset name, so it is only usable once Layer1 has been loaded.
    /// </summary>
    public string Name
    {
        get { return Layer1.name; }
    }

    /// <summary>
    /// Orders modifications by MaterialPath using a culture-sensitive string comparison.
    /// </summary>
    public int CompareTo(TextureModification other)
    {
        return string.Compare(MaterialPath, other.MaterialPath);
    }
}

[Serializable]
public class TextureModificationAddon
{
    public string TextureName;
}

/// <summary>
/// TextureName selects an atlas element, and SkinName is a resource path that may begin with a
/// {key} placeholder.
/// </summary>
[Serializable]
public class TextureSkinPair
{
    public string TextureName;
    public string SkinName;
}
