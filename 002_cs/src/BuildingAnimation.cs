/*
 * Shows a building's visual in one of two ways: as a swf MovieClip prefab loaded from Resources
 * and added as a child, or as the UISprite on the same object when the name has no ".swf". Create
 * attaches or reuses the component, and it calls CreateAnimation only when the name without ".swf"
 * differs from the loaded one. CreateAnimation always clears the previous child first. For a clip,
 * Play stores a target label that the ENTER_FRAME handler jumps to; for a sprite, Play sets the
 * sprite name directly.
 */
using UnityEngine;
using System;
using pumpkin.events;
using pumpkin.swf;
/// <summary>
/// 建筑物动画.
/// </summary>
public class BuildingAnimation : MonoBehaviour
{
    /// <summary>
    /// Both placeholders get the name with ".swf" removed, so "mine.swf" loads "Swf/mine/mine".
    /// </summary>
    public const string ResPrefab = "Swf/{0}/{1}";
    
    private UISprite _spriteImage;
    private GameObject objEffect;
    private MovieClipBehaviour _mcBehaviour;

    private string _currentFrame;
    private Action<string> _frameCallback;
    private string _animationName;
    public string animationName { get { return _animationName; } }

    void Awake()
    {
        _spriteImage = gameObject.GetComponent<UISprite>();
    }
    void Update()
    {
        if (_mcBehaviour != null && _mcBehaviour.renderer != null)
        {
            // Turns the clip behaviour off while no camera sees its renderer and back on once it
            // is visible again.
            _mcBehaviour.enabled = _mcBehaviour.renderer.isVisible;
        }
    }
    void OnDestroy()
    {
        Clear();
    }

    public void CreateAnimation(string animation)
    {
        Clear();
        
        // Only names containing ".swf" take the clip path; any other name keeps the sprite visible
        // instead.
        if (animation.IndexOf(".swf") != -1) {
            _animationName = animation.Replace(".swf", string.Empty);

            string prefabPath = string.Format(ResPrefab, _animationName, _animationName);
            GameObject prefab = Resources.Load<GameObject>(prefabPath);
            // If the prefab is missing, no child is created, but _animationName is still set and
            // the sprite is still hidden below.
            if (prefab != null)
            {
                objEffect = NGUITools.AddChild(gameObject, prefab);
                _mcBehaviour = objEffect.GetComponentInChildren<MovieClipBehaviour>();                

                // Keeps the handler from being registered twice on the same clip.
                if (!_mcBehaviour.movieClip.hasEventListener(CEvent.ENTER_FRAME))
                {
                    _mcBehaviour.movieClip.addEventListener(CEvent.ENTER_FRAME, onEnterFrameEvent);
                }
            }
            _spriteImage.enabled = false;
        }
        else
        {
            _spriteImage.enabled = true;
        }
    }

    private void onEnterFrameEvent(CEvent e)
    {
        // Runs every frame; gotoAndPlay fires only when the clip's current label is not the
        // requested one, and the callback fires with each such jump.
        if (_mcBehaviour.movieClip.currentLabel != _currentFrame)
        {
            _mcBehaviour.movieClip.gotoAndPlay(_currentFrame);
            if (_frameCallback != null)
            {
                _frameCallback(_currentFrame);
            }
        }
    }

    public void Play(string frame, Action<string> callback=null)
    {
        // A non-empty _animationName means a clip is loaded, so the label is only stored and takes
        // effect on the next ENTER_FRAME.
        if (!string.IsNullOrEmpty(_animationName))
        {
            _currentFrame = frame;
            _frameCallback = callback;
        }
        else 
        {
            // In sprite mode, frame is an atlas sprite name, and MakePixelPerfect resizes the
            // widget to that sprite's size.
            _spriteImage.spriteName = frame;
            _spriteImage.MakePixelPerfect();
        }
    }

    public void SetAlpha(float alpha)
    {
        if (_mcBehaviour != null)
        {
            var color = _mcBehaviour.colorTransform;
            color.a = alpha;
            _mcBehaviour.colorTransform = color;
        }
    }

    public void SetScale(float scale, float duration = 0)
    {
        if (objEffect == null)
            return;

        // A duration of zero or less sets the scale at once; a positive duration tweens to it.
        if (duration <= 0)
        {
            objEffect.transform.localScale = Vector2.one * scale;
        }
        else
        {
            TweenScale.Begin(objEffect, duration, Vector2.one * scale);         
        }
    }

    public void Clear()
    {
        if (objEffect != null)
        {
            // Stops, detaches and hides the clip before Destroy, because Destroy only takes effect
            // at the end of the frame.
            if (_mcBehaviour != null)
            {
                _mcBehaviour.movieClip.stop();
                _mcBehaviour.movieClip.removeEventListener(CEvent.ENTER_FRAME, onEnterFrameEvent);
                _mcBehaviour.movieClip.visible = false;
            }
            Destroy(objEffect);
            // Resetting the name sends Play to sprite mode and makes Create rebuild the clip on
            // its next call.
            _animationName = null;
            objEffect = null;
        }
    }

    public static BuildingAnimation Create(GameObject target, string animation)
    {
        // Returns null for an inactive target, so callers must check the result.
        if (!target.activeInHierarchy)
        {
            return null;
        }

        var _anim = target.GetComponent<BuildingAnimation>();
        if (_anim == null)
        {
            _anim = target.AddComponent<BuildingAnimation>();
        }

        // The animation is rebuilt only when none is loaded or the new name differs from
        // the current one, so the same swf is reused.
        if (string.IsNullOrEmpty(_anim.animationName) || animation.Replace(".swf", string.Empty) != _anim.animationName)
        {
            _anim.CreateAnimation(animation);
        }
        
        return _anim;
    }
}
