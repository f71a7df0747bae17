/*
 * Shows a countdown bar over an upgrading building. SetContentView binds the bar to the building's
 * upgrade progress, or destroys it when there is none. updateProgress then refreshes the slider
 * and time label once per second.
 */
using UnityEngine;
using dataconfig;

public class BuildingProgressBar : MonoBehaviour
{
    public UISlider sliderBar;
    public UILabel lbTime;
    public UISprite upgradeIcon, techIcon;

    BuildingData _data;
    TimeProgress _progress;
    int _type;

    public void SetContentView(BuildingData data)
    {
        _data = data;

        if (_data.UpProgress != null)
        {
            _type = 1;
            _progress = _data.UpProgress;
            upgradeIcon.gameObject.SetActive(true);
            techIcon.gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // Cancelling first stops repeated SetContentView calls from stacking a second repeating
        // call.
        CancelInvoke("updateProgress");
        InvokeRepeating("updateProgress", 0f, 1f);
    }

    public void OnOpenTech()
    {
        if (techIcon.gameObject.activeSelf)
        {
            GetComponent<OpenTechButton>().OnOpenTree((BuildingType)_data.config.type);
        }
    }

    void updateProgress()
    {
        if (_progress != null)
        {
            sliderBar.value = 1 - _progress.GetProPercent();
            lbTime.text = _progress.ToString();
        }
        else
        {
            CancelInvoke("updateProgress");
        }

        //升级科技消失，则销毁自己
        if (_type == 2 && _progress.m_curSec <= 0)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        //消除调用
        CancelInvoke("updateProgress");
    }

    /// <summary>
    /// Instantiates the bar prefab under parent, with local position and scale reset so it sits on
    /// the parent's origin.
    /// </summary>
    public static BuildingProgressBar Create(Transform parent)
    {
        GameObject go = GameObjectExtension.Instantiate("Macro3/BuildingProgressBar", Vector3.zero, Quaternion.identity);
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go.GetComponent<BuildingProgressBar>();
    }
}
