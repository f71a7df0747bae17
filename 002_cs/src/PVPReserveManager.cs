/*
 * Drives a PvP energy reserve bar and a hint for when all troops are dead. Awake registers three
 * Messenger handlers, and OnDestroy removes them. OnEnergyChanged decides whether the bar counts
 * as full, works out how far left a sweeping highlight may travel, and sizes the clip panel.
 * Update moves that highlight every frame while the bar is not full, and plays the label's tweens
 * while it is full. When all troops die, a pointing hand is shown and stays until the current
 * mode's food count rises above zero.
 */
using UnityEngine;

public class PVPReserveManager : MonoBehaviour
{
    public PVPType CUR_PVP_TYPE;
    public UISprite Reserve;
    public UISprite fullLightSprite;
    public UISprite hightLightSprite;
    public UISprite backgroundSprite;
    public UILabel lbTextValue;
    public UIPanel clipPannel;
    public UISprite deathHelperHand;
    public UISprite deathHelperHighLight;
    public enum PVPType
    {
        OneVOne = 0,
        TriVTri
    }

    private float _startX;
    private float _endX;
    private float _speed;
    private float _length;
    private float looptime = 2;
    private bool _isFull;
    private Vector3 _currentPos;
    private float looptimercnt = 0;
    private bool waitforfoodincrease = false;
    void Awake()
    {
        fullLightSprite.enabled = false;
        hightLightSprite.enabled = false;
        // The reserve sprite takes the colour of the faction the local player controls.
        Reserve.color = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        // The end equals the start until the first energy message arrives. Until OnLightAction
        // sets a speed, _speed is zero, so the highlight does not move.
        _startX = hightLightSprite.transform.localPosition.x;
        _endX = _startX;

        Messenger.AddListener<int>("MSG_PVP_ENERGY_SPEED_UP", OnLightAction);
        Messenger.AddListener<float>("MSG_PVP_ENERGY_PERCENT_CHANGE", OnEnergyChanged);
        Messenger.AddListener("MSG_PVP_ALL_TROOPS_DEAD", onMSG_PVP_ALL_TROOPS_DEAD);  //全军覆没新手引导
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isFull)
        {
            _currentPos = hightLightSprite.transform.localPosition;
            // The highlight moves left by deltaTime * speed * 30 local units per frame. For
            // example, speed 2 at 60 fps moves it 1 unit per frame.
            _currentPos.x -= Time.deltaTime * _speed * 30;

            looptimercnt += Time.deltaTime;

            // Both conditions must hold. The highlight must be past _endX and at least looptime (2
            // s) must have passed since the last reset. If it passes _endX sooner, it keeps
            // drifting left until the timer catches up.
            if (_currentPos.x < _endX && looptimercnt>=looptime)
            {
                _currentPos.x = _startX;
                looptimercnt = 0;
            }
            hightLightSprite.transform.localPosition = _currentPos;

            // While the bar is not full, the label tweens are stopped and the label is reset to
            // white at 0.3 scale every frame. This undoes whatever state the tweens left behind
            // while the bar was full.
            lbTextValue.GetComponent<TweenScale>().enabled = false;
            lbTextValue.GetComponent<TweenColor>().enabled = false;
            lbTextValue.color = Color.white;
            lbTextValue.transform.localScale = Vector3.one * 0.3f;
        }
        else
        {
            lbTextValue.GetComponent<TweenScale>().enabled = true;
            lbTextValue.GetComponent<TweenColor>().enabled = true;
        }

        // CUR_PVP_TYPE selects which gameplay singleton's food count is polled. The hint is
        // cleared the first frame that count is positive.
        if (waitforfoodincrease)
        {
            if (CUR_PVP_TYPE == PVPType.OneVOne)
            {
                if (PVPGamePlay.Instance.curFood > 0)
                {
                    deathHelperHand.gameObject.SetActive(false);
                    deathHelperHighLight.gameObject.SetActive(false);
                    deathHelperHand.GetComponent<TweenPosition>().enabled = false;
                    waitforfoodincrease = false;
                }
            }
            else if (TriVTriGamePlay.Instance.curFood > 0)
            {
                deathHelperHand.gameObject.SetActive(false);
                deathHelperHighLight.gameObject.SetActive(false);
                deathHelperHand.GetComponent<TweenPosition>().enabled = false;
                waitforfoodincrease = false;
            }
        }
    }

    void OnLightAction(int speed)
    {
        _speed = speed;
    }

    void onMSG_PVP_ALL_TROOPS_DEAD()
    {
        deathHelperHand.gameObject.SetActive(true);
        deathHelperHighLight.gameObject.SetActive(true);

        //手指指向摧毁的动画
        TweenPosition tpos = deathHelperHand.GetComponent<TweenPosition>();
        // An existing TweenPosition is simply re-enabled. Otherwise a 0.5 s ping-pong tween toward
        // (-359, 104, 0) is created with ease-in-out.
        if (tpos != null)
            tpos.enabled = true;
        else
        {
            tpos = TweenPosition.Begin(deathHelperHand.gameObject, 0.5f, new Vector3(-359, 104, 0));
            tpos.style = UITweener.Style.PingPong;
            tpos.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        }

        waitforfoodincrease = true;
    }

    void OnEnergyChanged(float percent)
    {
        // A value of 0.99 or higher already counts as full.
        if (percent < 0.99f)
        {
            _isFull = false;
            // Example: start 100, background width 480, percent 0.5, highlight width 40 gives endX
            // = 100 - 240 - 40 = -180 and length 280.
            _endX = _startX - backgroundSprite.width * percent - hightLightSprite.width;
            _length = _startX - _endX;
            hightLightSprite.enabled = true;
            fullLightSprite.enabled = false;
        }
        else
        {
            _isFull = true;
            hightLightSprite.enabled = false;
            fullLightSprite.enabled = true;
        }
        SetClipPannel(percent);
    }

    void SetClipPannel(float percent)
    {
        // Example: percent 0.5 gives w = 240 and x = 120. The clip range becomes (120, 0, 240,
        // 15).
        float w = 480 * percent; //背景宽度480
        float x = (480 - w) / 2;
        clipPannel.clipRange = new Vector4(x, 0, w,15);
    }

    public void ActiveReserve(bool enable)
    {
        Reserve.gameObject.SetActive(enable);
    }

    void OnDestroy()  //删除监听
    {
        // Each handler is removed with the same message name and signature it was added with in
        // Awake.
        Messenger.RemoveListener<int>("MSG_PVP_ENERGY_SPEED_UP", OnLightAction);
        Messenger.RemoveListener<float>("MSG_PVP_ENERGY_PERCENT_CHANGE", OnEnergyChanged);
        Messenger.RemoveListener("MSG_PVP_ALL_TROOPS_DEAD", onMSG_PVP_ALL_TROOPS_DEAD);
    }
}
