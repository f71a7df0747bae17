using System;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// Unity component exposed through the static Instance, which Awake sets and OnDestroy clears; it
/// builds SpriteBatch objects from the named templates in SpritebatchInfos and keeps every batch it
/// creates in m_spriteBatchs.
/// </summary>
public class SpriteManager : MonoBehaviour
{
    /// <summary>
    /// Reference width for the AddSprite(size, ...) overload: a size of 26 draws an element at its
    /// trimmed pixel width, and a size of 13 at half that width.
    /// </summary>
    public const float StandardSize = 26f;
    public static SpriteManager Instance;

    public List<SpriteBatchInfos> SpritebatchInfos;
    private List<SpriteBatch> m_spriteBatchs;



    void OnDestroy()
    {
        Instance = null;
    }
    void Awake()
    {
        Instance = this;
        m_spriteBatchs = new List<SpriteBatch>();
    }



    /// <summary>
    /// Hands back the template entry itself, so each call with the same name replaces that shared
    /// entry's SpriteBatch. An unknown name gives null from the lookup, and the first use of infos
    /// then throws.
    /// </summary>
    public SpriteBatchInfos CreateSpriteBatch(string spriteBatchName, int layer = -1)
    {
        SpriteBatchInfos infos = GetSpriteBatchInfos(spriteBatchName);

        var spriteBatchGo = new GameObject("Spritebatch : " + spriteBatchName);
        // A layer of -1 means no layer was given, and the object goes on the "Default" layer.
        spriteBatchGo.layer = layer != -1 ? layer : LayerMask.NameToLayer("Default");
        var spriteBatch = spriteBatchGo.AddComponent<SpriteBatch>();
        spriteBatch.material = infos.Material;
        spriteBatch.allocBlockSize = infos.AllocBlockSize;
        spriteBatch.cameraRotation = Quaternion.Euler(infos.InitialRotation);

        m_spriteBatchs.Add(spriteBatch);

        infos.SpriteBatch = spriteBatch;
        return infos;
    }
    /// <summary>
    /// Builds the batch from a copy of the template, which has its own Material instance, so
    /// material changes for one faction leave the template and other factions unchanged.
    /// </summary>
    public SpriteBatchInfos CreateSpriteBatch(int factionsId, string spriteBatchName, int layer = -1)
    {
        SpriteBatchInfos absInfos = GetSpriteBatchInfos(spriteBatchName);

        SpriteBatchInfos infos = new SpriteBatchInfos(absInfos);

        var spriteBatchGo = new GameObject("Spritebatch : " + spriteBatchName + " : " + factionsId);
        spriteBatchGo.layer = layer != -1 ? layer : LayerMask.NameToLayer("Default");
        var spriteBatch = spriteBatchGo.AddComponent<SpriteBatch>();
        spriteBatch.material = infos.Material;
        spriteBatch.allocBlockSize = infos.AllocBlockSize;
        spriteBatch.cameraRotation = Quaternion.Euler(infos.InitialRotation);

        m_spriteBatchs.Add(spriteBatch);

        infos.SpriteBatch = spriteBatch;
        return infos;
    }

    /// <summary>
    /// Linear search where the first entry whose Name matches exactly wins, and null is returned
    /// when none match.
    /// </summary>
    public SpriteBatchInfos GetSpriteBatchInfos(string spriteBatchName)
    {
        foreach (var info in SpritebatchInfos)
        {
            if (spriteBatchName == info.Name) return info;
        }
        return null;
    }
}


[Serializable]
public class SpriteBatchInfos
{
    public Material Material;
    public string Name;
    public exAtlas Atlas;
    public int AllocBlockSize = 30;
    public bool ScreenCoordinates;
    public Vector3 InitialRotation;
    public List<SpriteElement> Elements = null;
    public List<SpriteElement> ManualElements;
    [HideInInspector, System.Xml.Serialization.XmlIgnore]
    public SpriteBatch SpriteBatch;

    /// <summary>
    /// Copy constructor that duplicates only the Material. Atlas and both element lists stay shared
    /// by reference, and SpriteBatch stays unset until CreateSpriteBatch assigns it.
    /// </summary>
    public SpriteBatchInfos(SpriteBatchInfos infos)
    {
        Material = new Material(infos.Material);
        Name = infos.Name;
        Atlas = infos.Atlas;
        ScreenCoordinates = infos.ScreenCoordinates;
        AllocBlockSize = infos.AllocBlockSize;
        InitialRotation = infos.InitialRotation;
        Elements = infos.Elements;
        ManualElements = infos.ManualElements;
    }

    /// <summary>
    /// Tries exact names in Elements first, then ManualElements after placeholder substitution.
    /// When Elements is null it logs and returns null without looking at ManualElements.
    /// </summary>
    public SpriteElement GetElement(string name)
    {
        if(Elements == null)
        {
            Logger.LogError("error : " + Name + " can't find " + name);
            return null;
        }

        foreach (var resource in Elements)
        {
            if (resource.Name == name)
            {
                return resource;
            }
        }


        foreach (var resource in ManualElements)
        {
            var resourceName = resource.Name;

            // Only the first '{' and the first '}' count, so a name can carry one placeholder.
            var startIndex = resourceName.IndexOf('{');
            var endIndex = resourceName.IndexOf('}');

            if (startIndex > -1 && endIndex > -1)
            {
                // For "{abc}_icon", uniqueId is "abc" and the compared name becomes
                // GetAddonProperty("abc") + "_icon".
                var uniqueId = resourceName.Substring(startIndex + 1, endIndex - (startIndex + 1));
                var newName = TexturesModifier.GetAddonProperty(uniqueId);

                resourceName = newName + resourceName.Substring(endIndex + 1, resourceName.Length - (endIndex + 1));
            }

            if (resourceName == name)
            {
                return resource;
            }
        }

        Logger.LogError("error : " + Name + " can't find " + name);

        return null;
    }

    public Sprite AddSprite(float size, string elementName, Vector3 position)
    {
        var element = GetElement(elementName);
        if (element == null)
        {
            Logger.Log(elementName + " is null !");
            return null;
        }

        // Width scales the trimmed width by size / StandardSize, and height keeps the trimmed
        // aspect ratio: size 26 with a 40x20 trim gives 40x20, and size 13 gives 20x10.
        var newWidth= size * (element.TrimRect.width / SpriteManager.StandardSize);
        var newHeight = newWidth * (element.TrimRect.height / element.TrimRect.width);
        var sprite = SpriteBatch.AddSprite(newWidth, newHeight, new Vector2(element.UVs.xMin, element.UVs.yMin), new Vector2(element.UVs.width, element.UVs.height), position);

        // Ratios of the trimmed area to the original image, for example a trim width of 40 on an
        // original width of 64 gives 0.625. Both ratios are handed to the sprite.
        var wRatio = element.TrimRect.width / element.OriginalWidth;
        var hRatio = element.TrimRect.height / element.OriginalHeight;

        sprite.SetSizeModifier(wRatio, hRatio);

        return sprite;
    }
    /// <summary>
    /// Uses the caller's width and height as given, with no StandardSize scaling or aspect
    /// correction.
    /// </summary>
    public Sprite AddSprite(float width, float height, string elementName, Vector3 position)
    {
        var element = GetElement(elementName);
        if (element == null)
        {
            Logger.Log(elementName + " is null !");
            return null;
        }

        var sprite = SpriteBatch.AddSprite(width, height, new Vector2(element.UVs.xMin, element.UVs.yMin), new Vector2(element.UVs.width, element.UVs.height), position);

        var wRatio = element.TrimRect.width / element.OriginalWidth;
        var hRatio = element.TrimRect.height / element.OriginalHeight;

        sprite.SetSizeModifier(wRatio, hRatio);

        return sprite;
    }
    public Sprite AddSprite(float width, float height, Vector3 position)
    {
        // Always draws the first entry of Elements, so that list must be non-null and non-empty.
        var element = Elements[0];

        var sprite = SpriteBatch.AddSprite(width, height, new Vector2(element.UVs.xMin, element.UVs.yMin), new Vector2(element.UVs.width, element.UVs.height), position);

        var wRatio = element.TrimRect.width / element.OriginalWidth;
        var hRatio = element.TrimRect.height / element.OriginalHeight;

        sprite.SetSizeModifier(wRatio, hRatio);

        return sprite;
    }
}
