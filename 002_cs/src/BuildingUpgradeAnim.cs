/*
 * Drives a SWF movie clip through labelled upgrade phases and reports each phase back to the
 * caller. Create instantiates the prefab and calls Initializ, which registers a per-frame listener
 * and stores the callback. Play jumps to the label named after an UpgradeStatus value. On each
 * frame the listener checks whether playback has run past that label's section; if so, it jumps
 * back to the label and invokes the callback, so a phase loops and reports once per pass until
 * Play picks another status.
 */
using UnityEngine;
using pumpkin.events;
using System;

public class BuildingUpgradeAnim : MonoBehaviour
{
    private MovieClipBehaviour _mcBehaviour;
    private UpgradeStatus _currentStatus;
    private Action<UpgradeStatus> _phaseComplete;

    private void Awake()
    {
        _mcBehaviour = gameObject.GetComponent<MovieClipBehaviour>();    
        // Holds the clip on frame 1 until Play is called.
        _mcBehaviour.gotoAndStopFrame = 1;
    }

    private void onEnterFrameEvent(CEvent e)
	{
        if (_mcBehaviour.movieClip.currentLabel != _currentStatus.ToString())
        {
            _mcBehaviour.movieClip.gotoAndPlay(_currentStatus.ToString());
            if (_phaseComplete != null)
            {
                _phaseComplete(_currentStatus);
            }
        }
	}

    public void Initializ(Action<UpgradeStatus> phaseComplete)
    {
        // Guards against registering the frame listener twice when Initializ runs again; only the
        // callback is replaced.
        if (!_mcBehaviour.movieClip.hasEventListener(CEvent.ENTER_FRAME))
        {
            _mcBehaviour.movieClip.addEventListener(CEvent.ENTER_FRAME, onEnterFrameEvent);
        }
        _phaseComplete = phaseComplete;
    }

    public void Play(UpgradeStatus status)
    {
        _currentStatus = status;
        _mcBehaviour.movieClip.gotoAndPlay(_currentStatus.ToString());

        switch (_currentStatus)
        {
            case UpgradeStatus.Start:
                break;
            case UpgradeStatus.Doing:
                break;
            case UpgradeStatus.End:
                break;            
        }
    }

    private void OnDestroy()
    {
        _mcBehaviour.movieClip.stop();
        _mcBehaviour.movieClip.removeEventListener(CEvent.ENTER_FRAME, onEnterFrameEvent);
    }
	
    public static BuildingUpgradeAnim Create(Transform parent, Action<UpgradeStatus> phaseComplete)
    {
        GameObject dlg = GameObjectExtension.Instantiate("Swf/BuildingUpgrade/BuildingUpgrade", Vector3.zero, Quaternion.identity);
        dlg.transform.parent = parent;
        dlg.transform.localPosition = Vector3.zero;
        dlg.transform.localScale = Vector3.one;
        BuildingUpgradeAnim anim = dlg.GetComponent<BuildingUpgradeAnim>();
        anim.Initializ(phaseComplete);
        return anim;
    }
}
