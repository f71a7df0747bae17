/*
 * Builds the robot save request (30003) from this configuration panel. Start wires the two flag
 * toggles and fills the type popup from the TypeRobot names. RobotContextFunction reads the last
 * 30002 reply stored in RobotMgr.NetRobotDir. Each numeric field comes from its input label, or
 * falls back to the server value when the label is empty. RobotType packs a base TypeRobot value,
 * plus 100 when the ELO toggle is on and plus 1000 when the money toggle is on. The method decodes
 * that value into the popup and toggles, or encodes the user's choice back, and records the result
 * in RobotMgr.IndexType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using cs;

/// <summary>
/// AI数据配置界面，生成保存机器人数据的请求（信令30003）
/// </summary>
public class RobotDataSetting : MonoBehaviour
{
    #region 按钮枚举类型

    /// <summary>
    /// Base robot types that RobotContextFunction adds the 100 and 1000 flag offsets to; the
    /// GuideRobot and NewComerRobot values are checked for directly before any flag decoding.
    /// </summary>
    public enum TypeRobot
    {
        AdvancedWhale = 4,
        MiddleWhale = 5,
        LowerWhale = 6,
        AdvancedFish = 7,
        MiddleFish = 8,
        LowerFish = 9,
        GuideRobot = 1102,
        NewComerRobot = 1103
    }

    #endregion

    #region  成员变量

    public GameObject RobotELOToggle;   //机器人Elo的开关按钮

    public GameObject RobotMoneyToggle; //机器人开宝箱的开关按钮

    /// <summary>
    /// RobotContextFunction reads these by index: 0 is money, 1 to 6 are Store1 to Store6, and 7 is
    /// Elo. The list therefore needs at least eight entries, and each entry needs a UILabel.
    /// </summary>
    public List<GameObject> ObInputGroup;//各输入框集合

    public UIPopupList RobotTypePoplist;//机器人类型的下拉列表

    public TypeRobot PopupRobotTypeItem;//机器人类型
    #endregion

    /// <summary>
    /// 配置界面的开关按钮的，类型按钮的初始化
    /// </summary>
    void Start()
    {
        // Both toggles share one handler that flips ClickBool, and they start with ELO on and
        // money off.
        UIEventListener.Get(RobotELOToggle).onClick = onClickToggle;
        UIEventListener.Get(RobotMoneyToggle).onClick = onClickToggle;
        RobotELOToggle.GetComponent<ButtonItem>().ClickBool = true;
        RobotMoneyToggle.GetComponent<ButtonItem>().ClickBool = false;
        InitPopList();

    }


    /// <summary>
    /// 初始化 机器人类型下拉列表
    /// </summary>
    private void InitPopList()
    {
        RobotTypePoplist.items.Clear();
        // default(TypeRobot) is 0, which matches no member; it serves here only to get the enum
        // type for Enum.GetNames.
        PopupRobotTypeItem = default(TypeRobot);
        // Enum.GetNames returns names in ascending value order, so the popup runs from
        // AdvancedWhale to NewComerRobot.
        string[] Buttontypes = Enum.GetNames(PopupRobotTypeItem.GetType());
        for (int i = 0; i < Buttontypes.Length; i++)
        {
            if (!RobotTypePoplist.items.Contains(Buttontypes[i]))
            {
                RobotTypePoplist.items.Add(Buttontypes[i]);
            }
        }
    }

    /// <summary>
    /// 开关Toggle按钮
    /// </summary>
    private void onClickToggle(GameObject go)
    {
        // ClickBool holds the on or off state that RobotContextFunction reads; whether a toggle
        // counts also depends on it being active.
        go.GetComponent<ButtonItem>().ClickBool = !go.GetComponent<ButtonItem>().ClickBool;
    }

    /// <summary>
    /// 返回修改后的数据结构
    /// </summary>
    public SetRobotInfoReq RobotContextFunction()
    {
        // This needs a stored 30002 reply first, because the dictionary indexer throws if
        // GetRobotInfosSeverReq has not filled it. Fields left empty on the panel take their
        // values from this reply.
        GetRobotInfoRes robotInfo = RobotMgr.Instance().NetRobotDir[(uint)EnmCmdID.GET_ROBOT_INFO_RES] as GetRobotInfoRes;
        SetRobotInfoReq Send = new SetRobotInfoReq();
        PlayerInfo player = RobotMgr.Instance().m_playerInfo.player;
        Send.PlayerID = player.playerID;
        Send.PlayerName = player.playerName;
        Send.PlayerXp = robotInfo.PlayerXp;
        Send.PlayerColor = robotInfo.PlayerColor;

        // An empty field falls back to the server value and writes it back into the label, so the
        // panel shows what is sent. Any other text goes through int.Parse, which throws on
        // non-numeric input.
        if (string.IsNullOrEmpty(ObInputGroup[0].GetComponent<UILabel>().text))
        {
            Send.PlayerMoney = robotInfo.PlayerMoney;
            ObInputGroup[0].GetComponent<UILabel>().text = Send.PlayerMoney.ToString();
        }
        else
        {
            Send.PlayerMoney = int.Parse(ObInputGroup[0].GetComponent<UILabel>().text);
        }

        #region 各个输入框赋值
        if (string.IsNullOrEmpty(ObInputGroup[1].GetComponent<UILabel>().text))
        {
            Send.Store1 = robotInfo.Store1;
            ObInputGroup[1].GetComponent<UILabel>().text = Send.Store1.ToString();
        }
        else
        {
            Send.Store1 = int.Parse(ObInputGroup[1].GetComponent<UILabel>().text);
        }

        if (string.IsNullOrEmpty(ObInputGroup[2].GetComponent<UILabel>().text))
        {
            Send.Store2 = robotInfo.Store2;
            ObInputGroup[2].GetComponent<UILabel>().text = Send.Store2.ToString();
        }
        else
        {
            Send.Store2 = int.Parse(ObInputGroup[2].GetComponent<UILabel>().text);
        }

        if (string.IsNullOrEmpty(ObInputGroup[3].GetComponent<UILabel>().text))
        {
            Send.Store3 = robotInfo.Store3;
            ObInputGroup[3].GetComponent<UILabel>().text = Send.Store3.ToString();
        }
        else
        {
            Send.Store3 = int.Parse(ObInputGroup[3].GetComponent<UILabel>().text);
        }

        if (string.IsNullOrEmpty(ObInputGroup[4].GetComponent<UILabel>().text))
        {
            Send.Store4 = robotInfo.Store4;
            ObInputGroup[4].GetComponent<UILabel>().text = Send.Store4.ToString();
        }
        else
        {
            Send.Store4 = int.Parse(ObInputGroup[4].GetComponent<UILabel>().text);
        }

        if (string.IsNullOrEmpty(ObInputGroup[5].GetComponent<UILabel>().text))
        {
            Send.Store5 = robotInfo.Store5;
            ObInputGroup[5].GetComponent<UILabel>().text = Send.Store5.ToString();
        }
        else
        {
            Send.Store5 = int.Parse(ObInputGroup[5].GetComponent<UILabel>().text);
        }

        if (string.IsNullOrEmpty(ObInputGroup[6].GetComponent<UILabel>().text))
        {
            Send.Store6 = robotInfo.Store6;
            ObInputGroup[6].GetComponent<UILabel>().text = Send.Store6.ToString();
        }
        else
        {
            Send.Store6 = int.Parse(ObInputGroup[6].GetComponent<UILabel>().text);
        }
        if (string.IsNullOrEmpty(ObInputGroup[7].GetComponent<UILabel>().text))
        {
            Send.PlayerElo = robotInfo.PlayerElo;
            ObInputGroup[7].GetComponent<UILabel>().text = Send.PlayerElo.ToString();
        }
        else
        {
            Send.PlayerElo = int.Parse(ObInputGroup[7].GetComponent<UILabel>().text);
        }
        #endregion

        int type = 0;
        type = robotInfo.RobotType;
        int checkType = 0;  //用于筛设置值是否是机器人的类型

        // Outside the Save state the type recorded in IndexType replaces the server's value, so an
        // earlier result from this method carries over.
        if (RobotMgr.Instance().flagShow != RobotMgr.FlagShow.Save)
        {
            type = RobotMgr.Instance().IndexType;
        }

        // Both toggles are shown first; the branches below hide them again for guide, newcomer or
        // zero base types.
        RobotMoneyToggle.SetActive(true);
        RobotELOToggle.SetActive(true);

        // With an empty popup, the stored type is decoded into the popup and toggles. For example,
        // 1107 is at least 1000, so money is on and 107 remains. SetButtonELO(107) then turns ELO
        // on and 7 remains, so the popup shows AdvancedFish and 1107 is sent unchanged.
        if (string.IsNullOrEmpty(RobotTypePoplist.value))
        {
            checkType = type;
            if (checkType != (int)TypeRobot.NewComerRobot && checkType != (int)TypeRobot.GuideRobot)
            {
                if (checkType >= 1000)
                {
                    checkType = checkType - 1000;
                    RobotMoneyToggle.GetComponent<ButtonItem>().ClickBool = true;
                    SetButtonELO(checkType);
                    if (checkType >= 100) { checkType = checkType - 100; }
                    // A value made only of flags, such as 1100 or 0, leaves base 0, which is
                    // treated as GuideRobot with both toggles hidden.
                    if (checkType == 0)
                    {
                        type = (int)TypeRobot.GuideRobot;
                        RobotMoneyToggle.SetActive(false);
                        RobotELOToggle.SetActive(false);
                    }
                }
                else
                {
                    RobotMoneyToggle.GetComponent<ButtonItem>().ClickBool = false;
                    SetButtonELO(checkType);
                    if (checkType >= 100) { checkType = checkType - 100; }
                    if (checkType == 0)
                    {
                        type = (int)TypeRobot.GuideRobot;
                        RobotMoneyToggle.SetActive(false);
                        RobotELOToggle.SetActive(false);
                    }

                }
            }
            else
            {
                RobotMoneyToggle.SetActive(false);
                RobotELOToggle.SetActive(false);
            }

            // The popup shows the decoded base type; the full value with its flag offsets is sent.
            PopupRobotTypeItem = (TypeRobot)((type == (int)TypeRobot.GuideRobot || type == (int)TypeRobot.NewComerRobot) ? type : checkType);
            RobotTypePoplist.value = PopupRobotTypeItem.ToString();
            Send.RobotType = type;
            RobotMgr.Instance().IndexType = type;
        }
        else
        {

            // With the popup set, toggle visibility follows the stored type, not the popup choice.
            // The toggle states are reloaded from the stored flags unless flagShow is Save, in
            // which case the user's clicks are kept.
            checkType = type;
            if (checkType == (int)TypeRobot.NewComerRobot || checkType == (int)TypeRobot.GuideRobot)
            {
                RobotMoneyToggle.SetActive(false);
                RobotELOToggle.SetActive(false);
            }
            else
            {
                RobotMoneyToggle.SetActive(true);
                RobotELOToggle.SetActive(true);

                if (RobotMgr.Instance().flagShow != RobotMgr.FlagShow.Save)
                {
                    if (checkType >= 1000)
                    {
                        checkType = checkType - 1000;
                        RobotMoneyToggle.GetComponent<ButtonItem>().ClickBool = true;
                        SetButtonELO(checkType);
                    }

                    else
                    {
                        RobotMoneyToggle.GetComponent<ButtonItem>().ClickBool = false;
                        SetButtonELO(checkType);
                    }

                }
            }

            int robotType = 0;
            // A popup value that matches no enum name leaves robotType at 0, so only the flag offsets
            // are sent.
            foreach (TypeRobot Item in Enum.GetValues(typeof(TypeRobot)))
            {
                if (RobotTypePoplist.value == Item.ToString())
                {
                    robotType = (int)Item;
                }
            }

            // Only an active toggle that is on adds its flag. For example, MiddleWhale (5) with
            // both toggles on gives 5 + 100 + 1000 = 1105.
            if (RobotELOToggle.GetComponent<ButtonItem>().ClickBool && RobotELOToggle.activeSelf)
            {
                robotType = robotType + 100;
            }
            if (RobotMoneyToggle.GetComponent<ButtonItem>().ClickBool && RobotMoneyToggle.activeSelf)
            {
                robotType = robotType + 1000;
            }
            Send.RobotType = robotType;
            // Recording the encoded value lets the next call outside the Save state start from it.
            RobotMgr.Instance().IndexType = robotType;
        }

        return Send;
    }

    /// <summary>
    /// 开关机器人ELO的按钮
    /// </summary>
    private void SetButtonELO(int index)
    {
        // Only the ELO toggle state is set here; callers subtract 100 themselves afterwards where
        // they need the base type.
        if (index >= 100)
        {
            index = index - 100;
            RobotELOToggle.GetComponent<ButtonItem>().ClickBool = true;
        }
        else
        {
            RobotELOToggle.GetComponent<ButtonItem>().ClickBool = false;
        }
    }

}
