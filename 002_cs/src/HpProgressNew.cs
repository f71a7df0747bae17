/*
 * Health bar overlay for one battle unit, built from a prefab holding three bar variants:
 * mercenary, soldier and tower. CreateHpPro instantiates it under HpProsParent and stores the unit
 * id. SetHpType should run next to show and skin one variant, because SetPercent, SetLevel and
 * SetHpCount fetch their slider and labels from the variant matching Type on first use and keep
 * them afterward. SetPosition projects a world point onto the UI camera and rescales the bar on
 * each call.
 */
using UnityEngine;
using dataconfig;

//血条

//血条分为士兵，佣兵，箭塔血条三种

public class HpProgressNew : MonoBehaviour
{
    public enum En_HpType
    {
        Soldier,//帐篷士兵
        SoldierEmy,//帐篷士兵敌人
        Mercenary,//佣兵
        MercenaryEmy,//佣兵敌人
        TowerAOE,//箭塔
        TowerAOEEmy,//箭塔敌人
    }

    private En_HpType Type;
    /// <summary>
    /// Set only by CreateHpPro; SetLevel uses it to read the unit's level from ResBinData.
    /// </summary>
    int unitId = 0;

    public Transform MercenaryBar;
    public Transform SoldierBar;
    public Transform TowerAoeBar;

    /// <summary>
    /// Fetched lazily from the active variant and then cached; they stay null when that variant has
    /// no such widget.
    /// </summary>
    UILabel LbLevel;
    UISlider slider;
    UILabel LbHpCount;

    public void SetHpType(En_HpType type)
    {
        Type = type;

        // All variants are hidden first so only the selected one remains visible.
        MercenaryBar.gameObject.SetActive(false);
        SoldierBar.gameObject.SetActive(false);
        TowerAoeBar.gameObject.SetActive(false);

        switch (type)
        {
            case En_HpType.TowerAOE:
            case En_HpType.TowerAOEEmy:
                {
                    TowerAoeBar.gameObject.SetActive(true);
                    // Player and enemy types differ only in sprite names: the type without Emy
                    // takes the Player sprites.
                    TowerAoeBar.Find("Hat").GetComponent<UISprite>().spriteName = type == En_HpType.TowerAOE ? "PlayerHpHat" : "EnemyHpHat";
                    TowerAoeBar.Find("Hat/bar").GetComponent<UISprite>().spriteName = type == En_HpType.TowerAOE ? "PlayerHp" : "EnemyHp";
                    TowerAoeBar.Find("Progress Bar/Background").GetComponent<UISprite>().spriteName = type == En_HpType.TowerAOE ? "PlayerHpBar" : "EnemyHpBar";
                    TowerAoeBar.Find("Progress Bar/Foreground").GetComponent<UISprite>().spriteName = type == En_HpType.TowerAOE ? "PlayerHpSpr" : "EnemyHpSpr";

                    break;
                }
            case En_HpType.Mercenary:
            case En_HpType.MercenaryEmy:
                {
                    MercenaryBar.gameObject.SetActive(true);
                    MercenaryBar.Find("Hat").GetComponent<UISprite>().spriteName = type == En_HpType.Mercenary ? "PlayerHpHat" : "EnemyHpHat";
                    MercenaryBar.Find("Hat/bar").GetComponent<UISprite>().spriteName = type == En_HpType.Mercenary ? "PlayerHp" : "EnemyHp";
                    MercenaryBar.Find("Progress Bar/Background").GetComponent<UISprite>().spriteName = type == En_HpType.Mercenary ? "PlayerHpBar" : "EnemyHpBar";
                    MercenaryBar.Find("Progress Bar/Foreground").GetComponent<UISprite>().spriteName = type == En_HpType.Mercenary ? "PlayerHpSpr" : "EnemyHpSpr";

                    break;
                }
            case En_HpType.Soldier:
            case En_HpType.SoldierEmy:
                {
                    SoldierBar.gameObject.SetActive(true);

                    // The soldier variant has no hat, so the hat sprite names go on the slider's
                    // background and foreground.
                    SoldierBar.Find("Progress Bar/Background").GetComponent<UISprite>().spriteName = type == En_HpType.Soldier ? "PlayerHpHat" : "EnemyHpHat";
                    SoldierBar.Find("Progress Bar/Foreground").GetComponent<UISprite>().spriteName = type == En_HpType.Soldier ? "PlayerHp" : "EnemyHp";

                    break;
                }
        }


        // Soldier bars stay visible only with the HpProDebug flag on; otherwise the soldier types
        // end with no bar shown.
        if (!GlobalsVariables.Debug.HpProDebug)
        {
            SoldierBar.gameObject.SetActive(false);
        }

    }

    public void SetPercent(float Percent)
    {
        // Type defaults to Soldier, so a call before SetHpType caches the soldier slider for good.
        if (slider == null)
        {
            if (Type == En_HpType.Mercenary || Type == En_HpType.MercenaryEmy)
            {
                slider = MercenaryBar.Find("Progress Bar").GetComponent<UISlider>();
            }
            if (Type == En_HpType.Soldier || Type == En_HpType.SoldierEmy)
            {
                slider = SoldierBar.Find("Progress Bar").GetComponent<UISlider>();
            }

            if (Type == En_HpType.TowerAOE || Type == En_HpType.TowerAOEEmy)
            {
                slider = TowerAoeBar.Find("Progress Bar").GetComponent<UISlider>();
            }
            
        }

        if (slider != null)
        {
            // NGUI slider values run from 0 to 1, so half health is passed as 0.5, not 50.
            slider.value = Percent;
        }
    }

    public void SetPosition(Vector3 WorldPos)
    {
        // Scale falls as the main camera zooms out: orthographic size 17 gives scale 1, size 34
        // gives 0.5.
        float PropM = 17.0f;
        float scale = PropM / Camera.main.orthographicSize;

        // World point goes to screen space via the main camera, then back to world space on the UI
        // camera; z is zeroed so the point lands on the UI camera's own plane.
        Vector3 ScreenPoint = Camera.main.WorldToScreenPoint(WorldPos);
        ScreenPoint.z = 0.0f;

        transform.position = UI.Instance.CameraUI.ScreenToWorldPoint(ScreenPoint);

        transform.localScale = new Vector3(scale, scale, scale);
    }

    /// <summary>
    /// Returns unchanged when unitId has no BattleUnit entry; soldier bars have no level label, so
    /// for them nothing is written.
    /// </summary>
    public void SetLevel()
    {
        BattleUnit battleUnit = ResBinData.Instance.GetBattleUnit(unitId);

        if (battleUnit == null)
        {
            return;
        }

        if (LbLevel == null)
        {
            if (Type == En_HpType.Mercenary || Type == En_HpType.MercenaryEmy)
            {
                LbLevel = MercenaryBar.Find("Hat/Lv").GetComponent<UILabel>();
            }
            if (Type == En_HpType.TowerAOE || Type == En_HpType.TowerAOEEmy)
            {
                LbLevel = TowerAoeBar.Find("Hat/Lv").GetComponent<UILabel>();
            }
        }

        if(LbLevel != null)
        {
            LbLevel.text = battleUnit.level.ToString();
        }
    }
    
    /// <summary>
    /// Only tower bars have an HpCount label; for other types the call does nothing.
    /// </summary>
    public void SetHpCount(int count)
    {
        if (LbHpCount == null)
        {
            
            if (Type == En_HpType.TowerAOE || Type == En_HpType.TowerAOEEmy)
            {
                LbHpCount = TowerAoeBar.Find("HpCount").GetComponent<UILabel>();
            }
        }

        if (LbHpCount != null)
        {
            LbHpCount.text = count.ToString();
        }
    }

    /// <summary>
    /// Parenting comes before the local transform reset, so the bar starts at the parent's origin
    /// with no rotation and unit scale whatever the prefab's saved transform.
    /// </summary>
    public static HpProgressNew CreateHpPro(int unitId)
    {
        GameObject PProParent = GameObject.Find("HpProsParent");
        GameObject prefab = GameObject.Instantiate(Resources.Load("Prefab/HpProgress/HpProgressNew")) as GameObject;
        prefab.transform.parent = PProParent.transform;
        prefab.transform.localRotation = Quaternion.identity;
        prefab.transform.localPosition = Vector3.zero;
        prefab.transform.localScale = Vector3.one;

        HpProgressNew hpPro = prefab.GetComponent<HpProgressNew>();

        hpPro.unitId = unitId;

        return hpPro;
    }
}
