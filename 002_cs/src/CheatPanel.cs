/*
 * A cheat panel whose two buttons open debug windows made from prefabs. Each window is created on
 * its first press under RootParent and kept in a field, so later presses reuse it.
 */
using UnityEngine;
using System;

public class CheatPanel : MonoBehaviour
{
    public Transform RootParent;
    public GameObject ManufactureRobot;
    /* 机器人生产界面 */
    GameObject m_currrentRobotSet = null;
    public GameObject SetGMPrefabs;
    public GameObject m_currrentSetGM = null;
    public void onPressedRobot()
    {
        // This runs on every press, before the instance check, so the manager is initialised even
        // when the window is only being reshown.
        RobotMgr.Instance().Initilize();
        if (m_currrentRobotSet == null)
        {
            m_currrentRobotSet = UnityEngine.Object.Instantiate(ManufactureRobot) as GameObject;
            m_currrentRobotSet.transform.parent = this.RootParent;
            m_currrentRobotSet.transform.localPosition = new Vector3(0, 0, 0);
            m_currrentRobotSet.transform.localScale = Vector3.one;

            // Only the first creation asks the server for robot info, and the reply goes to the
            // new window's InitTextShow.
            RobotMgr.Instance().GetRobotInfosSeverReq(m_currrentRobotSet.GetComponent<CreateRobotSetting>().InitTextShow);
        }
        else
        {
            m_currrentRobotSet.SetActive(true);
        }
    }

    public void OnPressedGM()
    {
        if (m_currrentSetGM == null)
        {
            m_currrentSetGM = UnityEngine.Object.Instantiate(SetGMPrefabs) as GameObject;
            m_currrentSetGM.transform.parent = this.RootParent;
            m_currrentSetGM.transform.localPosition = new Vector3(-300, -250, 0);
            m_currrentSetGM.transform.localScale = Vector3.one;
        }
        else
        {
            // Later presses toggle the GM window, while the robot window is only ever reshown.
            m_currrentSetGM.SetActive(!m_currrentSetGM.activeSelf);
        }

    }       
}
