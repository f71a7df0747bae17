/*
 * One tower slot in the PVP top bar, bound to a unit through AttachUnitName. It flashes a hit
 * overlay when a hit message names its unit and fills its health ring from the environment's
 * health percent. When the tower is destroyed it plays a shrinking name animation and marks itself
 * dead.
 */
using UnityEngine;

public class PVPBattleUITopGameObject : MonoBehaviour
{
    public GameObject Money;
    public GameObject Surname;
    public UISprite HpRing;
    public UISprite beenHit;

    [HideInInspector]
    public bool IsAlive;
    [HideInInspector]
    public string AttachUnitName;

    private void Awake()
    {
        IsAlive = true;
        Messenger.AddListener<string>("MSG_TOWER_GET_HIT",onMSG_TOWER_GET_HIT);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<string>("MSG_TOWER_GET_HIT", onMSG_TOWER_GET_HIT);
    }

    void onMSG_TOWER_GET_HIT(string towername)
    {
        if (towername == this.AttachUnitName)
        {
            // The overlay starts transparent and ping-pongs to full alpha over 0.1 s, so each hit
            // gives one short flash.
            beenHit.alpha = 0f;
            TweenAlpha ta = TweenAlpha.Begin(beenHit.gameObject, 0.1f, 1f);
            ta.style = UITweener.Style.PingPongOnce;
            if (MiniMapController.Instance != null)
            {
                MiniMapController.Instance.ShowHitAnimation(towername);
            }
        }
    }
    public void playSurnameAnimation()
    {
        Surname.SetActive(true);
        // The name starts at 1.2 scale and tweens down to 0.3 over one second.
        Surname.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        TweenScale shrinkTween = TweenScale.Begin(Surname, 1f, new Vector3(0.3f, 0.3f, 0.3f));
        shrinkTween.animationCurve = AnimationCurve.EaseInOut(0f, 0f, 0.5f, 1f);
        SwitchToDead();
    }

    public void RefreshTowerHealthPoint()
    {
        // The ring fill is taken directly from the environment's health percent for the attached
        // unit name.
        float hpPercent = EnvironmentController.Instance.GetTowerHealthPercent(AttachUnitName);
        HpRing.fillAmount = hpPercent;
    }

    public void SwitchToDead()
    {
        IsAlive = false;
    }
}
