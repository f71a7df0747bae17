/*
 * Plays a two-stage effect for a skill icon. First, an animated movie clip is loaded from
 * Resources and spawned under a given parent at StarPosition. When the clip reaches its last
 * frame, the stored callback replaces it with an icon object at ProcessPosition. Callers must set
 * SwitchBool and the three positions before calling InstantiateEffectObject, because nothing
 * happens while SwitchBool is false. One lazily created static instance holds the state that the
 * two stages share.
 */
using System;
using UnityEngine;
using pumpkin.events;
using pumpkin.swf;

public class SkillEffectAnimationManager
{
    public delegate void ResFunction();
    Transform Parent;
    string path = "SkillEffect/SkillEffect";
    string paht1 = "SkillEffect/SkillEffectObject";
    /// <summary>
    /// Created on the first Instance() call, so every later call returns the same object, with the
    /// same positions and flags.
    /// </summary>
    public static SkillEffectAnimationManager instance;
    GameObject SkillEffect;
    GameObject SkillObject;

    public SkillEffectAnimationManager.ResFunction m_saveCallBack;
    public Vector3 StarPosition;
    public Vector3 FinalPosition;
    public Vector3 ProcessPosition;
    /// <summary>
    /// Checked by InstantiateEffectObject and cleared by InstantiateSkillObject, so each run needs
    /// it set again.
    /// </summary>
    public bool SwitchBool = false;
    /// <summary>
    /// True from the start of the first stage until the icon object replaces the animation.
    /// </summary>
    public bool SwitchRepeat = false;

    GameObject m_iconSprite;
    GameObject m_finishIconSprite;
    string skillIconName;

    public static SkillEffectAnimationManager Instance()
    {
        if (instance == null)
            instance = new SkillEffectAnimationManager();
        return instance;
    }
    public void InstantiateEffectObject(string m_skillIcon,Transform item)
    {
        if (SwitchBool)
        {
            SkillEffect = GameObject.Instantiate(Resources.Load(path)) as GameObject;

            SkillEffect.transform.parent = item;
            // Kept so that the second-stage object can attach to the same item after the
            // first-stage object is destroyed.
            Parent = item;//实例化出来的对象的父亲为传进来的item
            // World position is set after parenting, so StarPosition is taken in world space
            // whatever the item's transform is.
            SkillEffect.transform.position = StarPosition;
            // Cached for Initializ, which needs this movie clip to attach its frame listener.
            _mcBehaviour = SkillEffect.GetComponent<MovieClipBehaviour>();
            SkillEffect.transform.localScale = new Vector3(120, 120, 0);//设置缩放
            skillIconName = m_skillIcon;
            SwitchRepeat = true;
            // Passes InstantiateSkillObject as the completion callback. onEnterFrameEvent calls it
            // with skillIconName once the clip is on its final frame.
            Initializ(InstantiateSkillObject);
        }
      
    }
    public void InstantiateSkillObject(string m_skillIcon)
    {
        
        // Removes the animation object before the icon object takes its place under the same
        // parent.
        GameObject.Destroy(SkillEffect);
        
        SkillObject = GameObject.Instantiate(Resources.Load(paht1)) as GameObject;
        SkillObject.transform.parent = Parent;

       
        SkillObject.transform.position = ProcessPosition;
        SkillObject.transform.localScale = Vector3.one;
        // The prefab must have direct children named skillIcon and skillFinishIcon, since
        // Transform.Find looks them up by name.
        m_iconSprite = SkillObject.transform.Find("skillIcon").gameObject;
        m_finishIconSprite = SkillObject.transform.Find("skillFinishIcon").gameObject;
        // The hidden sprite uses the icon name with a "_white" suffix, so "abc" gives "abc_white".
        // The visible sprite uses the name as it is.
        m_iconSprite.GetComponent<UISprite>().spriteName = m_skillIcon + "_white";
        m_finishIconSprite.GetComponent<UISprite>().spriteName = m_skillIcon;
        m_iconSprite.GetComponent<UISprite>().MakePixelPerfect();
        m_finishIconSprite.GetComponent<UISprite>().MakePixelPerfect();
        m_iconSprite.SetActive(false);
        m_finishIconSprite.SetActive(true);
        // Clears both flags, so a further InstantiateEffectObject call does nothing until
        // SwitchBool is set again.
        SwitchBool = false;
        SwitchRepeat = false;
        // The icon prefab must carry OnShowSkillEffect, which receives the start and final
        // positions.
        OnShowSkillEffect item = SkillObject.GetComponent<OnShowSkillEffect>();
        item.FinalPosition = FinalPosition;
        item.startPostion = ProcessPosition;
    }

    private MovieClipBehaviour _mcBehaviour;
    private Action<string> _phaseComplete;
    /// <summary>
    /// The hasEventListener check adds the enter-frame listener only once per clip. The stored
    /// callback is replaced on every call, so a later call changes where completion is reported.
    /// </summary>
    public void Initializ(Action<string> phaseComplete = null)
    {
        if (!_mcBehaviour.movieClip.hasEventListener(CEvent.ENTER_FRAME))
        {
            _mcBehaviour.movieClip.addEventListener(CEvent.ENTER_FRAME, onEnterFrameEvent);
        }
        _phaseComplete = phaseComplete;
    }

    /// <summary>
    /// Invokes the stored callback with skillIconName when the current frame equals the total frame
    /// count, for example on frame 24 of 24.
    /// </summary>
    void onEnterFrameEvent(CEvent e)
    {
        if (_mcBehaviour.movieClip.totalFrames == _mcBehaviour.movieClip.currentFrame)
        {
            _phaseComplete(skillIconName);
        }
    }
  
}
