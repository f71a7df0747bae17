/*
 * Drives one PVP mode card, which shows one of three looks: locked, plain, or with its option
 * buttons open. Start wires every clickable child to a single OnClick handler and picks the first
 * look from the card type. OnClick tells the children apart by GameObject name, so the scene
 * objects must carry the exact names used in its cases. Option buttons start offline play through
 * PVPMatchContainer, icons toggle the buttons or open a page depending on the card type, and the
 * lock shows a warning tip.
 */
using UnityEngine;
using System.Collections.Generic;
public class PVPTypeCardItem : MonoBehaviour
{
    public enum CARD_STATE
    {
        Lock,
        Normal,
        Buttons
    }
    public enum CARD_TYPE

    {
        Off_line,
        OneVOne,
        TriVTri
    }
    public GameObject buttonContainer;
    public List<GameObject> buttons;
    public GameObject mMask;
    public GameObject mlock;
    public GameObject icon;
    public List<UISprite> render_sps;
    public UILabel OpenTime;
    /// <summary>
    /// Kept in step with the shown look by SetView; the icon handler reads it to toggle the option
    /// buttons.
    /// </summary>
    private CARD_STATE CurCardState = CARD_STATE.Normal;
    public CARD_TYPE Cur_CardType = CARD_TYPE.Off_line;
    void Start()
    {
        if (buttons != null)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                UIEventListener.Get(buttons[i]).onClick = OnClick;
            }
        }
        // Tints each listed sprite with the player's colour once, at start.
        if (render_sps != null)
        {
            for (int i = 0; i < render_sps.Count; i++)
            {
                render_sps[i].color = DataCenter.Instance.player.color;
            }
        }
        UIEventListener.Get(icon).onClick = OnClick;
        UIEventListener.Get(mlock).onClick = OnClick;
        // Three-versus-three cards start locked with no opening time, and offline cards show the
        // training opening time. One-versus-one cards stay Normal and keep the label's existing
        // text.
        if (Cur_CardType == CARD_TYPE.TriVTri)
        {
            CurCardState = CARD_STATE.Lock;
            OpenTime.text = string.Empty;
        }
        else if (Cur_CardType == CARD_TYPE.Off_line)
        {
            OpenTime.text = GameTools.GetText("Training_OpenTime");
        }
        SetView(CurCardState);
    }

    /// <summary>
    /// Hides the buttons, lock and mask first so only the parts of the new state stay visible: Lock
    /// shows lock and mask, Buttons shows buttons and mask, and Normal shows neither.
    /// </summary>
    public void SetView(CARD_STATE _state)
    {
        buttonContainer.SetActive(false);
        mlock.SetActive(false);
        mMask.SetActive(false);
        switch (_state)
        {
            case CARD_STATE.Lock:
                {
                    mlock.SetActive(true);
                    mMask.SetActive(true);
                    break;
                }

            case CARD_STATE.Normal:
                {
                    break;
                }

            case CARD_STATE.Buttons:
                {
                    buttonContainer.SetActive(true);
                    mMask.SetActive(true);
                    break;
                }
        }
        CurCardState = _state;
    }

    private void OnClick(GameObject go)
    {
        var _name = go.name;
        switch (_name)
        {
            // Each option button passes its number (1, 2 or 3) both to the offline animation and
            // to the AI return mode, then returns the card to Normal. Only button0 also notifies
            // the guide, under the name button0Real.
            case "button0":     
                {
                    if (PVPMatchContainer.Instance != null)
                    {
                        PVPMatchContainer.Instance.StartOffLineAnimation(0, 1);
                        LevelCreation.Set_AIIdReturnMode_FormPVP(1);
                    }
                    Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED","button0Real");
                    SetView(CARD_STATE.Normal);
                    break;
                }
            case "button1":
                {
                    if (PVPMatchContainer.Instance != null)
                    {
                        PVPMatchContainer.Instance.StartOffLineAnimation(0, 2);
                        LevelCreation.Set_AIIdReturnMode_FormPVP(2);
                    }
                    SetView(CARD_STATE.Normal);
                    break;
                }
            case "button2":
                {
                    if (PVPMatchContainer.Instance != null)
                    {
                        PVPMatchContainer.Instance.StartOffLineAnimation(0, 3);
                        LevelCreation.Set_AIIdReturnMode_FormPVP(3);
                    }
                    SetView(CARD_STATE.Normal);
                    break;
                }
            case "Type0icon":
            case "Type1icon":
            case "Type2icon":
                {
                    Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", _name);
                    // Offline cards toggle between Normal and Buttons; a card in any other state,
                    // Lock included, goes to Normal. Three-versus-three cards only send the guide
                    // message.
                    if (Cur_CardType == CARD_TYPE.Off_line)
                    {
                        if (CurCardState == CARD_STATE.Normal)
                        {
                            SetView(CARD_STATE.Buttons);
                        }
                        else
                        {
                            SetView(CARD_STATE.Normal);
                        }
                    }
                    else if (Cur_CardType == CARD_TYPE.OneVOne)
                    {
                        if (PVPMatchContainer.Instance != null)
                        {
                            PVPMatchContainer.Instance.StartOneVOneViewAnimation();
                        }
                        // Resets the card at index 0 of the scene's cardTypes to Normal before
                        // opening the one-versus-one page.
                        if (PVPMatchPlayerScene.Instance != null && PVPMatchPlayerScene.Instance.cardTypes != null)
                        {
                            PVPMatchPlayerScene.Instance.cardTypes[0].GetComponent<PVPTypeCardItem>().SetView(CARD_STATE.Normal);
                            PVPMatchPlayerScene.Instance.OpenPageOfType(PVPMatchPlayerScene.PageType.OneVOne);
                        }
                    }
                    break;
                }
            // The lock only shows a warning tip; names that match no case do nothing.
            case "lock":
                {
                    MessageTips.CreateWarningTips(GameTools.GetText("UNFINISHED"),null);
                    break;
                }
        }
    }

    
}
