/*
 * Shared static helpers for squared and ground-plane distances, overwriting one coordinate of a
 * vector or transform, signed angles, preset scale and alpha tweens, a screenshot-based screen
 * transition, recursive child searches and particle scaling. The transition has two steps that are
 * expected to run in order. FadeAndFakeScreenIn captures the rendered frame onto a full-screen
 * texture and disables three scene roots by name. FadeAndFakeScreenOut re-enables those roots and
 * fades the screenshot away. The remaining members work independently and keep no state beyond the
 * static rotation fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using Framework;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Logger = UnityEngine.Logger;

/// <summary>
/// 常用工具
/// </summary>
public static class GenericTool
{
    //Vector3 of zero.
    public static readonly Vector3 Zero = Vector3.zero;
    /// <summary>
    /// Rotations about the world up axis by 90, -90 and -45 degrees. Unlike Zero these fields are
    /// not readonly, so a reassignment changes them for every caller.
    /// </summary>
    public static Quaternion QuaternionRotRight = Quaternion.AngleAxis(90, Vector3.up);
    public static Quaternion QuaternionRotLeft = Quaternion.AngleAxis(-90, Vector3.up);
    public static Quaternion QuaternionRotSemiLeft = Quaternion.AngleAxis(-45, Vector3.up);

    public static int GetNavmeshMaskFromLayer(string layerName)
    {
        // NavMesh.GetNavMeshLayerFromName returns a layer index, and shifting 1 by it gives a
        // single-bit area mask, e.g. index 3 yields 8.
        return 1 << NavMesh.GetNavMeshLayerFromName(layerName);
    }

    public static float GetDistanceSq(Vector3 one, Vector3 two)
    {
        // The result stays squared to avoid a square root, so compare it against a squared
        // threshold: (0,0,0) and (3,4,0) give 25, which should be tested against 5*5.
        return (one.x - two.x) * (one.x - two.x) + (one.y - two.y) * ((one.y - two.y)) + (one.z - two.z) * (one.z - two.z);
    }

    public static float GetDistanceWithoutYSq(this Vector3 one, Vector3 two)
    {
        // Height is ignored and only the XZ plane is measured, still squared; as an extension it
        // is called as a.GetDistanceWithoutYSq(b).
        return (one.x - two.x) * (one.x - two.x) + (one.z - two.z) * (one.z - two.z);
    }

    public static float GetDistanceWithoutY(Vector3 one, Vector3 two)
    {
        // Ground-plane distance: (0,7,0) to (3,2,4) gives sqrt(9+16)=5 whatever the Y gap.
        return Mathf.Sqrt((one.x - two.x) * (one.x - two.x) + (one.z - two.z) * (one.z - two.z));
    }

    public static float GetDistanceWithoutZ(Vector3 one, Vector3 two)
    {
        return Mathf.Sqrt((one.x - two.x) * (one.x - two.x) + (one.y - two.y) * ((one.y - two.y)));
    }

    #region Funcions

    /// <summary>
    /// Set x and z values from other, keeping y
    /// </summary>
    /// <param name="vector"></param>
    /// <param name="other"></param>
    public static void SetXZ(this ref Vector3 vector, Vector3 other)
    {
        // Vector3 is a struct, so the ref extension writes back into the caller's variable;
        // without ref only a copy would change.
        vector = new Vector3(other.x, vector.y, other.z);
    }

    /// <summary>
    /// Set x value
    /// </summary>
    /// <param name="vector"></param>
    /// <param name="x"></param>
    public static void SetX(this ref Vector3 vector, float x)
    {
        vector = new Vector3(x, vector.y, vector.z);
    }

    /// <summary>
    /// Set Y value
    /// </summary>
    /// <param name="vector"></param>
    /// <param name="y"></param>
    public static void SetY(this ref Vector3 vector, float y)
    {
        vector = new Vector3(vector.x, y, vector.z);
    }

    public static void SetX(this Transform transform, float x)
    {
        // Transform.position returns a copy, so the whole vector is rebuilt and reassigned; this
        // works in world space, unlike the Local variants.
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }

    public static void SetY(this Transform transform, float y)
    {
        transform.position = new Vector3(transform.position.x, y, transform.position.z);
    }

    /// <summary>
    /// Set Local x
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="x"></param>
    public static void SetXLocal(this Transform transform, float x)
    {
        transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
    }

    /// <summary>
    /// Set local Y
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="y"></param>
    public static void SetYLocal(this Transform transform, float y)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
    }

    /// <summary>
    /// Set local Z
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="z"></param>
    public static void SetZLocal(this Transform transform, float z)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
    }

    /// <summary>
    /// Set parent keeping child scale
    /// </summary>
    /// <param name="child"></param>
    /// <param name="parent"></param>
    public static void SetParentNGUI(GameObject child, GameObject parent)
    {
        // A null parent leaves the child where it is instead of detaching it.
        if (parent != null)
        {
            // Assigning transform.parent keeps the world transform and so rewrites localScale to
            // compensate; restoring the saved local scale undoes that.
            Vector3 currentscale = child.transform.localScale;
            child.transform.parent = parent.transform;
            child.transform.localScale = currentscale;
        }
    }
    #endregion

    #region Function Mathf

    /// <summary>
    /// Returns a angle value between "v1" and "v2" by given normal "n".
    /// </summary>
    /// <returns>Angle between v1 and v2.</returns>
    /// <param name="v1">Vectoww 1</param>
    /// <param name="v2">Vector 2</param>
    /// <param name="n">Normal</param>
    public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
    {
        // Atan2 of the cross product projected on n and the dot product gives a signed angle in
        // degrees within [-180,180]; e.g. v1=forward, v2=right, n=up: cross is up, dot is 0, so
        // the result is +90.
        return Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * 180.0f / Mathf.PI;
    }

    /// <summary>
    /// Retunr the shortest direction to achieve x from y
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public static float GetDistanceAngle(float x, float y)
    {
        // Wraps x-y into [-pi,pi] by taking Atan2 of its sine and cosine, with inputs in radians;
        // x=0.1, y=2pi-0.1 gives 0.2 rather than about -6.08.
        return Mathf.Atan2(Mathf.Sin(x - y), Mathf.Cos(x - y));
    }
    #endregion

    #region Tween Tools
    public static void TweenScaleBump(GameObject gameObject, Vector3 scale, float timing = 0.3f, float maxScaleSize = 1.5f, float initialSizeX = 0.9f)
    {
        if(Math.Abs(scale.x - gameObject.transform.localScale.x) < 0.1f)
        {
            gameObject.transform.localScale = gameObject.transform.localScale * 0.75f;
        }

        // The tween starts from a uniform initialSizeX and goes to scale over timing seconds.
        // Curve values above 1 push the lerp past the target, so it peaks at maxScaleSize of the
        // way at 60% of the time before ending at the default end key.
        gameObject.transform.localScale = Vector3.one * initialSizeX;
        var tween = TweenScale.Begin(gameObject, timing, scale);
        tween.animationCurve.AddKey(0.6f, maxScaleSize);
        tween.animationCurve.AddKey(0.9f, 0.9f);
    }

    public static void TweenScaleBumpOneY(GameObject gameObject, Vector3 scale, float timing = 0.3f, float maxScaleSize = 1.5f, float initialSizeX = 0.9f, float lower = 0.9f)
    {
        if (Math.Abs(scale.x - gameObject.transform.localScale.x) < 0.1f)
        {
            gameObject.transform.localScale = gameObject.transform.localScale * 0.75f;
        }
        // Only Y starts reduced: X and Z begin at the target and Y at initialSizeX, so the bump
        // plays mostly vertically, and lower sets the curve value at 90% of the time.
        gameObject.transform.localScale = new Vector3(scale.x, initialSizeX, scale.z);
        var tween = TweenScale.Begin(gameObject, timing, scale);
        tween.animationCurve.AddKey(0.6f, maxScaleSize);
        tween.animationCurve.AddKey(0.9f, lower);
    }

    public static void TweenScaleBump2(GameObject gameObject, Vector3 scale, float timing = 0.3f)
    {
        // Grows from zero with an overshoot key of 1.22 at 46% of the time and 0.96 at 70%, then
        // reaches the target through the default end key.
        gameObject.transform.localScale = Vector3.zero;
        var tween = TweenScale.Begin(gameObject, timing, scale);
        tween.animationCurve.AddKey(0.46f, 1.22f);
        tween.animationCurve.AddKey(0.7f, 0.96f);
    }

    public static void TweenScaleBumpIn(GameObject gameObject, Vector3 scale)
    {
        if(System.Math.Abs(scale.x - gameObject.transform.localScale.x) < 0.1f)
        {
            gameObject.transform.localScale =  gameObject.transform.localScale * 0.75f;
        }

        gameObject.transform.localScale = Vector3.one * 0.9f;
        var tween = TweenScale.Begin(gameObject, 0.2f, scale);
        // Removing key 0 drops the default start key, so the curve starts at 1 (already at the
        // target), dips to 0.25 at 30% and overshoots to 1.25 at 85%.
        tween.animationCurve.RemoveKey(0);
        tween.animationCurve.AddKey(0f, 1f);
        tween.animationCurve.AddKey(0.3f, 0.25f);
        tween.animationCurve.AddKey(0.85f, 1.25f);
        gameObject.transform.localScale = Vector3.one;
    }

    public static void TweenBumpButton(GameObject gameObject)
    {
        gameObject.transform.localScale = Vector3.zero;
        // The tween runs for 0.15 s toward a fixed scale, and ignoreTimeScale lets it play while
        // Time.timeScale is zero.
        var tween = TweenScale.Begin(gameObject, 0.15f, Vector3.one * 0.6109194f);
        tween.animationCurve.RemoveKey(0);
        tween.animationCurve.AddKey(0f, 1f);
        tween.animationCurve.AddKey(0.2f, 0.9f);
        tween.ignoreTimeScale = true;
    }

    public static TweenScale TweenBumpBounce(GameObject target, float tweenTiming = 0.15f, float initialKey = 1f, float mediumKey = 0.9f, bool ignoreTimeScale = true)
    {
        // The current scale becomes the destination and from is forced to zero, so the object pops
        // in from nothing. The curve starts at initialKey and passes mediumKey at 25% of the time.
        // The tween is returned so the caller can adjust or observe it.
        var finalScale = target.transform.localScale;
        var tween = TweenScale.Begin(target, tweenTiming, finalScale);
        tween.from = Vector3.zero;
        tween.animationCurve.RemoveKey(0);
        tween.animationCurve.AddKey(0f, initialKey);
        tween.animationCurve.AddKey(0.25f, mediumKey);
        tween.ignoreTimeScale = ignoreTimeScale;

        return tween;
    }

    public static void TweenFadeOff(GameObject gameObject)
    {
        // Alpha goes to 0 and scale to 75% together over 0.15 s.
        var twa = TweenAlpha.Begin(gameObject, 0.15f, 0.0f);
        var tws = TweenScale.Begin(gameObject, 0.15f, Vector3.one * 0.75f);
        var twa2 = TweenAlpha.Begin(gameObject, 0.15f, 0.0f);
    }

    public static IEnumerator FadeAndFakeScreenIn(bool disableComponent = true)
    {
        // ReadPixels inside CaptureScreen needs the finished frame, so the capture waits for end
        // of frame.
        yield return new WaitForEndOfFrame();

        Texture2D renderTexture2D = CaptureScreen();
        LevelCreation.Instance.DarkMoney = true;
        

        // Both objects are found by name and must exist, otherwise GetComponent is called on null
        // and throws.
        var treeUIRoot = GameObject.Find("Root_ColorWar").GetComponent<UIRoot>();
        var texture = GameObject.Find("FakeTexture").GetComponent<UITexture>();
        
        // Destroys the texture left by an earlier capture so repeated transitions do not pile up
        // textures.
        if (texture.mainTexture != null)
            UnityEngine.Object.Destroy(texture.mainTexture);
        
        texture.enabled = true;
        texture.alpha = 1f;
        texture.mainTexture = renderTexture2D;
        // The texture fills the root's manual height and is widened by the camera aspect, e.g.
        // height 1080 at aspect 16:9 gives width 1920.
        texture.height = treeUIRoot.manualHeight;
        texture.width = (int)(treeUIRoot.manualHeight * treeUIRoot.GetComponentInChildren<Camera>().aspect);

        // Hides the grey background at once, both through a zero-length tween and by setting its
        // alpha directly.
        TweenAlpha.Begin(LevelCreation.Instance.BackgroundGrey.gameObject, 0f, 0f);
        LevelCreation.Instance.BackgroundGrey.alpha = 0f;

        if (disableComponent)
        {
            // FrontUI is disabled in this frame and the other two roots one frame later, which
            // spreads the work over two frames.
            DisabledManager.Instance.DisableObject("FrontUI");
            yield return new WaitForEndOfFrame();

            DisabledManager.Instance.DisableObject("Code");
            DisabledManager.Instance.DisableObject("Root_Gameplay");
        }
    }

    public static void FadeAndFakeScreenOut()
    {
        // Re-enables the three roots disabled by FadeAndFakeScreenIn, then runs the fade through
        // GameKernel, because a static class cannot start coroutines itself.
        DisabledManager.Instance.EnabledObject("Code");
        DisabledManager.Instance.EnabledObject("Root_Gameplay");
        DisabledManager.Instance.EnabledObject("FrontUI");

        GameKernel.StartMonoCoroutine(FadeAndFakeScreenOutEnumerator());
    }

    public static IEnumerator FadeAndFakeScreenOutEnumerator()
    {
        // The 0.3 s wait keeps the screenshot over the re-enabled scene before its 0.2 s fade, and
        // the second wait matches the fade so the texture is disabled only once it is transparent.
        yield return new WaitForSeconds(0.3f);
        LevelCreation.Instance.RealCreationMapHidden = false;

        var texture = GameObject.Find("FakeTexture").GetComponent<UITexture>();
        TweenAlpha.Begin(texture.gameObject, 0.2f, 0f);
        yield return new WaitForSeconds(0.2f);

        texture.enabled = false;
        // Clearing these flags last keeps map edits and menus blocked for the whole transition.
        LevelCreation.Instance.BlockMapModification = false;
        MenusManager.Instance.IsUsed = false;
    }

    private static Texture2D CaptureScreen()
    {
        // Creates a full-screen RGB24 texture without mipmaps. ReadPixels copies from the current
        // render target, and Apply uploads the pixels. The caller owns the result, which
        // FadeAndFakeScreenIn destroys on its next run.
        Texture2D screencapture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false, true);
        screencapture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screencapture.Apply();
        return screencapture;
    }

    #endregion

    #region Find in childrens
    /// <summary>
    /// Depth-first search that checks a child, then that child's subtree, before the next sibling.
    /// Unlike Unity's own GetComponentInChildren, the parent itself is never checked. Returns null
    /// when nothing matches.
    /// </summary>
    public static T GetComponentInChildren<T>(Transform parent) where T : Component
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            T comp = child.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
            T found = GetComponentInChildren<T>(child);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Unlike the single version, this includes the parent's own component and then appends each
    /// child's subtree, giving a depth-first pre-order list that is empty when nothing matches;
    /// every level allocates a new list.
    /// </summary>
    public static List<T> GetComponentsInChildren<T>(Transform parent) where T : Component
    {
        List<T> components = new List<T>();
        T cmp = parent.GetComponent<T>();
        if (cmp != null)
        {
            components.Add(cmp);
        }

        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            components.AddRange(GetComponentsInChildren<T>(child));
        }
        return components;
    }

    public static Transform FindInChildren(this Transform parent, string name)
    {
        // A null or empty name returns the parent itself without searching.
        if (string.IsNullOrEmpty(name))
            return parent;
        return FindChildrenRecursively(parent, name);
    }

    /// <summary>
    /// Find the child out by name
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="name"></param>
    public static Transform FindChildrenRecursively(Transform parent, string name)
    {
        // Unity's GetComponentsInChildren includes the parent and skips inactive objects by
        // default, so the parent can match its own name, inactive children are never found, and
        // the first match in that order wins.
        Transform[] childrens = parent.GetComponentsInChildren<Transform>();

        for (int i = 0; i < childrens.Length; i++)
        {
            if (childrens[i].name == name)
            {
                return childrens[i];
            }
        }

        return null;
    }
    #endregion

    #region Others

    public static void ScaleParticleSystem(GameObject gameObj, float scale)
    {
        bool scaleExists = false;

        // Each particle system, including inactive ones, has its start size, speed, rotation and
        // local scale multiplied; scale 2 doubles each, and a second call compounds the factor.
        ParticleSystem[] particleSystemComponents = gameObj.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem particleSystemComponent in particleSystemComponents)
        {
            particleSystemComponent.startSize *= scale;
            particleSystemComponent.startSpeed *= scale;
            particleSystemComponent.startRotation *= scale;
            particleSystemComponent.transform.localScale *= scale;
        }

        if (scaleExists)
        {
            gameObj.transform.localScale = new Vector3(scale, scale, 1f);
        }
    }

    public static void SetParticleSystemColor(GameObject gameObj, Color selfcolor, Color theircolor)
    {
        // Passes both colors to every MeshRendererColor under the object, inactive ones included.
        MeshRendererColor[] particleSystemColorComponents = gameObj.GetComponentsInChildren<MeshRendererColor>(true);
        foreach (MeshRendererColor particleSystemcolorComponent in particleSystemColorComponents)
        {
            particleSystemcolorComponent.SetColor(selfcolor, theircolor);
        }
    }
    #endregion
}
