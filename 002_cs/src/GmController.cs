/*
 * Provides an in-game debug command console on NGUI widgets: a preset popup writes a ready-made
 * command into the input label, and the enter button submits whatever the label holds. A command
 * is '#' followed by an action word and optional arguments, and the lowercased action is matched
 * against GmType names. Some actions act only on the client (cache wipe, level entry, point
 * labels, PVP debug flags, frame rate); the rest become a GmDebugReq sent through
 * BussicnessServer. The reply reaches OnGetServiceGmInfoRes, which refreshes local managers
 * according to the reply's Type, and each step writes to the textt log label.
 */
using System;
using UnityEngine;
using Network;
using cs;
using System.Linq;
using Framework;

 public class GmController : MonoBehaviour
    {
        /// <summary>
        /// Member names double as command words: the lowercased input and the reply Type are
        /// compared to ToString() of these members, so renaming a member changes the accepted
        /// command.
        /// </summary>
        public enum GmType
        {
            addxp,          //加经验
            addmoney,       //加金币
            addtechlevel,   //科技直接通过
            addbuildlevel,  //建筑等级
            chgquest,       //修改任务进度
            chgachievement, //修改成就进度
            addequip,       //增加装备
            addhard,        //增加钻石
            onehigh,        //一键满级
            newquest,       //刷新任务
            addelo,         //增加天梯分数
            playerexist,    //关卡存在
            deluser,         //删除角色
            clearcache,      //清理缓存
            enterlevel ,     //进入关卡
            showpointnum,    //显示所有布置点
            setpvpid,        //设置演习ID
            changefps,         //修改帧数
            pvpunlockall,     //PVP中解锁/还原所有单位和兵种
        }
        /// <summary>
        /// The popup entries are these names, and SendNormalGm maps the chosen name back by its
        /// position in Enum.GetNames; that works only while the values stay 0 to 14 in declaration
        /// order with no gaps.
        /// </summary>
        public enum TypeNormal
        {
            常用命令 = 0,
            加钻石10000  = 1,
            加金币50000000  = 2,
            加经验1000  = 3,
            一键满级 = 4,
            金币归零 = 5,
            钻石归零 = 6,
            角色删除 = 7,
            缓存清理 = 8,
            进入关卡 = 9,
            显示所有布置点 = 10,
            设置演习ID = 11,
            PVP中解锁所有兵种和技能 = 12,
            PVP中还原所有兵种和技能 = 13,
            PVP匹配真人 = 14,
        }

        /// <summary>
        /// Set true by the showpointnum command; nothing in this class sets it back to false.
        /// </summary>
        public static bool PointLabelShow = false;
        public GameObject GmTrueEnter;
        public GameObject GmTrueBack;
        public GameObject InputGm;
        /// <summary>
        /// Fetched in Start, so server-bound commands need Start to have run.
        /// </summary>
        BussicnessServer m_netWork;

        /// <summary>
        /// Log label; command echoes, results and error lines are appended to it.
        /// </summary>
        public UILabel textt;
        public UIPopupList RobotTypePoplist;

        /// <summary>
        /// Set to the first entry in InitPopList; here its value serves only through GetType, to
        /// enumerate the TypeNormal names.
        /// </summary>
        public TypeNormal PopupRobotTypeItem;
       
        void Start ()
        {
            // Enter submits the input label's text, and Back destroys the whole panel.
            UIEventListener.Get(GmTrueEnter).onClick = onClickEnterGM;
            UIEventListener.Get(GmTrueBack).onClick = onClickBackGM;
            m_netWork = GameKernel.Get<BussicnessServer>();
            InitPopList();
        }

        void onClickEnterGM(GameObject go)
        {
            // Empty text or a lone "|" is ignored; any other text goes to the parser, which
            // reports its own format errors.
            if (string.IsNullOrEmpty(InputGm.GetComponent<UILabel>().text) || InputGm.GetComponent<UILabel>().text == "|")
            { return; }
            SendServiceGmMsg(InputGm.GetComponent<UILabel>().text);
        }
        //初始化常用命令的菜单
        private void InitPopList()
        {
            // Cleared first so repeated calls rebuild the list; the Contains check also keeps any
            // name from appearing twice.
            RobotTypePoplist.items.Clear();

            PopupRobotTypeItem = TypeNormal.常用命令;
            string[] names = System.Enum.GetNames(PopupRobotTypeItem.GetType());
            for (int i = 0; i < names.Length; i++)
            {
                if (!RobotTypePoplist.items.Contains(names[i]))
                {
                    RobotTypePoplist.items.Add(names[i]);
                }
            }
        }
        //常用命令下发
        public void SendNormalGm()
        {
            // Defaults to the placeholder entry, so a popup value that matches no name leaves the
            // input showing the prompt text instead of a command.
            TypeNormal TypePopupItem = TypeNormal.常用命令;
            string[] names = System.Enum.GetNames(PopupRobotTypeItem.GetType());
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == RobotTypePoplist.value)
                {
                    // Index i equals the enum value because GetNames returns names in value order
                    // and the values run from 0 to 14.
                    TypePopupItem = (TypeNormal)i;
                    break;
                }
            }
            // Only fills the input label; nothing is sent until Enter is clicked. The placeholder
            // prompt has no leading '#', so submitting it unchanged produces the format-error
            // line.
            if (TypePopupItem == TypeNormal.常用命令)
            {
                InputGm.GetComponent<UILabel>().text = "输入GM命令";
            }
            else if(TypePopupItem == TypeNormal.加金币50000000)
            {
                InputGm.GetComponent<UILabel>().text = "#addmoney 50000000";
            }
            else if (TypePopupItem == TypeNormal.加经验1000)
            {
                InputGm.GetComponent<UILabel>().text = "#addxp 1000";
            }
            else if (TypePopupItem == TypeNormal.加钻石10000)
            {
                InputGm.GetComponent<UILabel>().text = "#addhard 10000";
            }
            else if (TypePopupItem == TypeNormal.一键满级)
            {
                InputGm.GetComponent<UILabel>().text = "#onehigh";
            }
            else if (TypePopupItem == TypeNormal.金币归零)
            {
                // Zeroing submits the negation of the current amount: 1200 gold becomes "#addmoney
                // -1200", which the parser sends with Action addmoney and Attr -1200.
                int gold = DataCenter.Instance.itemData.Gold;
                string goldString = gold.ToString();
                InputGm.GetComponent<UILabel>().text = "#addmoney -" + goldString;
            }
            else if (TypePopupItem == TypeNormal.钻石归零)
            {
                string diamond = DataCenter.Instance.itemData.Diamond.ToString();
                InputGm.GetComponent<UILabel>().text = "#addhard -" + diamond;
            }
            else if (TypePopupItem == TypeNormal.角色删除)
            {
                InputGm.GetComponent<UILabel>().text = "#deluser";
            }
            else if (TypePopupItem == TypeNormal.缓存清理)
            {
                InputGm.GetComponent<UILabel>().text = "#clearcache";
            }
            else if (TypePopupItem == TypeNormal.进入关卡)
            {
                InputGm.GetComponent<UILabel>().text = "#enterlevel 1";
            }
            else if (TypePopupItem == TypeNormal.显示所有布置点)
            {
                InputGm.GetComponent<UILabel>().text = "#showpointnum";
            }
            else if (TypePopupItem == TypeNormal.设置演习ID)
            {
                InputGm.GetComponent<UILabel>().text = "#setpvpid 10001";
            }
            else if (TypePopupItem == TypeNormal.PVP中解锁所有兵种和技能)
            {
                InputGm.GetComponent<UILabel>().text = "#pvpunlockall 1";
            }
            else if (TypePopupItem == TypeNormal.PVP中还原所有兵种和技能)
            {
                InputGm.GetComponent<UILabel>().text = "#pvpunlockall 0";
            }
            else if (TypePopupItem == TypeNormal.PVP匹配真人)
            {
                // pvpreal has no GmType member, so the parser sends it to the server through its
                // final fallback branch.
                InputGm.GetComponent<UILabel>().text = "#pvpreal";
            }
        }

        void onClickBackGM(GameObject go)
        {
            // Destroys the GameObject this component sits on, which closes the panel.
            UnityEngine.Object.Destroy(gameObject);
            
        }

        /// <summary>
        /// Parses one command line. The leading '#' is stripped and the rest is split on single
        /// spaces; the first token becomes Action, and everything after the first space becomes
        /// Attr verbatim. For example, "#addmoney 50000000" yields Action "addmoney" and Attr
        /// "50000000". Text starting with '@', or with neither prefix, gets an error line instead.
        /// </summary>
        void SendServiceGmMsg(string text)
        {
            if (text.StartsWith("#"))
            {
                text = text.Substring(1);
                GmDebugReq request = new GmDebugReq();

                // Splitting on a single space turns a double space into an empty token: "addxp
                // 10" splits into "addxp", "" and "10", and Attr becomes " 10".
                string[] sList = text.Split(' ');


                // Action keeps the typed case; only the comparisons below lowercase it.
                request.Action = sList[0];

                if (sList.Length > 1)
                {
                    // Takes the substring after the first space, so multi-word arguments reach the
                    // server as one string.
                    request.Attr = text.Substring(sList[0].Length + 1);
                }

                // The branches from here through deluser echo the command and send the request
                // unchanged; the reply is handled in OnGetServiceGmInfoRes.
                if (sList[0].ToLower() == GmType.addxp.ToString())
                {
                    textt.text += (text + "\n");
                    // Once the label reaches a height of 500 it is wiped and only the latest echo
                    // is kept, which keeps the log from growing without limit.
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.addmoney.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.addequip.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.addhard.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.addtechlevel.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.addbuildlevel.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.chgquest.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.chgachievement.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.onehigh.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.newquest.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.addelo.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                //检查关卡是否开启
                else if (sList[0].ToLower() == GmType.playerexist.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                //账号删除
                else if (sList[0].ToLower() == GmType.deluser.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                else if (sList[0].ToLower() == GmType.clearcache.ToString())
                {
                    // Handled on the client only, with no server request: every PlayerPrefs key is
                    // wiped and the game restarts.
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    // Reported as a success right away, because no server reply follows for this
                    // action.
                    textt.text += ("保存成功" + "\n");
                    //缓存去除
                    PlayerPrefs.DeleteAll();
                    //重启ddol
                    Utility.Restart();
                }
                else if (sList[0].ToLower() == GmType.enterlevel.ToString())
                {
                    // Goes straight to the battle level numbered by the first argument; a missing
                    // or non-numeric argument makes sList[1] or int.Parse throw after the echo is
                    // logged.
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");

                    }
                    LevelCreation.Instance.GotoBattleLevel(int.Parse(sList[1]));
                }
                else if (sList[0].ToLower() == GmType.showpointnum.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    // Only raises the static flag; no confirmation line is written.
                    PointLabelShow = true;
                }
                else if (sList[0].ToLower() == GmType.setpvpid.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    // Stores the argument as the debug PVP AI id, with the same parsing rule as
                    // enterlevel, and the confirmation tells the user to open the matching screen
                    // next.
                    GlobalsVariables.Debug.Debug_AI_ID = int.Parse(sList[1]);
                    textt.text += "\n" + "设置成功，请进入匹配界面进行匹配" + "\n";
                }
                else if (sList[0].ToLower() == GmType.pvpunlockall.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    // 1 unlocks, 0 restores, and any other number logs a format error; the
                    // argument is parsed separately in each test.
                    if (int.Parse(sList[1]) == 1)
                    {
                        GlobalsVariables.Debug.IsUnlockAllPVP = true;
                        textt.text += "解锁成功" + "\n";
                    }
                    else if (int.Parse(sList[1]) == 0)
                    {
                        GlobalsVariables.Debug.IsUnlockAllPVP = false;
                        textt.text += "还原成功" + "\n";
                    }
                    else
                    {
                        textt.text += "命令格式不正确" + "\n";
                    }
                }
                
                else if(sList[0].ToLower() == GmType.changefps.ToString())
                {
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    // Applies the argument directly as Unity's target frame rate; no range check
                    // is made here.
                    Application.targetFrameRate = int.Parse(sList[1]);
                }
                else
                {
                    // Any other action, including words with no GmType member such as pvpreal, is
                    // still sent to the server.
                    textt.text += (text + "\n");
                    if (textt.height >= 500)
                    {
                        textt.text = string.Empty;
                        textt.text += (text + "\n");
                    }
                    m_netWork.SendMsg((uint)EnmCmdID.GM_DEBUG_REQ, request, OnGetServiceGmInfoRes, string.Empty);
                }
                    

            }
            else if (text.StartsWith("@"))
            {
                // Commands starting with '@' are recognized but rejected with a no-such-format
                // message.
                textt.text += "无此命令格式" + "\n";

                if (textt.height >= 500)
                {
                    textt.text = string.Empty;
                    textt.text += "无此命令格式" + "\n";
                }

            }
            else
            {
                // Text with neither '#' nor '@' at the start, such as the popup's prompt text, is
                // rejected here.
                textt.text += "命令格式不正确" + "\n";

                if (textt.height >= 500)
                {
                    textt.text = string.Empty;
                    textt.text += "命令格式不正确" + "\n";
                }

            }
        }

        /// <summary>
        /// Runs when the server answers a GM_DEBUG_REQ. A failed status code produces no log line;
        /// on success the lowercased reply Type picks the local refresh to run.
        /// </summary>
        private void OnGetServiceGmInfoRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                GmDebugRes response = PackCodec.Deserialize<GmDebugRes>(recvMsg);


                // addxp, addmoney, addequip and addhard need no local refresh, so these branches
                // only log success.
                if (response.Type.ToLower() == GmType.addxp.ToString())
                {

                    textt.text += "保存成功" + "\n";
                }
                else if (response.Type.ToLower() == GmType.addmoney.ToString())
                {

                    textt.text += "保存成功" + "\n";
                }
                else if (response.Type.ToLower() == GmType.addequip.ToString())
                {

                    textt.text += "保存成功" + "\n";
                }
                else if (response.Type.ToLower() == GmType.addhard.ToString())
                {

                    textt.text += "保存成功" + "\n";
                }
                else if (response.Type.ToLower() == GmType.onehigh.ToString())
                {

                    textt.text += "保存成功" + "\n";
                    BuildingsManager m_BuildingsManager = GameKernel.Get<BuildingsManager>();

                    // After onehigh, every building in the manager is refreshed, not only the
                    // changed ones.
                    foreach (BuildingData _mBuildingData in m_BuildingsManager.dicBuidings.Values)
                    {
                        _mBuildingData.DoUpdateBuilding();
                    }
                }
                else if (response.Type.ToLower() == GmType.addtechlevel.ToString())
                {

                    textt.text += "保存成功" + "\n";
                    //发送消息
                    for (int i = 0; i < response.Id.Count; i++)
                    {
                        // Each returned id is parsed to an int and broadcast with state 1; a
                        // non-numeric id makes int.Parse throw partway, after the earlier ids were
                        // already broadcast.
                        Messenger.Broadcast<int, int>("MSG_TECHTREENEW_STATE", int.Parse(response.Id[i]), 1);
                    }
                }

                else if (response.Type.ToLower() == GmType.addbuildlevel.ToString())
                {

                    textt.text += "保存成功" + "\n";
                    for (int i = 0; i < response.Id.Count; i++)
                    {
                        BuildingsManager m_BuildingsManager = GameKernel.Get<BuildingsManager>();
                        // The dictionary indexer throws KeyNotFoundException when a returned id
                        // has no loaded building.
                        BuildingData m_BuildingData = m_BuildingsManager.dicBuidings[int.Parse(response.Id[i])];
                        m_BuildingData.DoUpdateBuilding();
                    }
                }
                else if (response.Type.ToLower() == GmType.chgquest.ToString())
                {

                    textt.text += "保存成功" + "\n";
                    DailyTaskSystem _mDailyTaskSystem = GameKernel.Get<DailyTaskSystem>();
                    // Reloads the daily task data; newquest below does the same.
                    _mDailyTaskSystem.GetTaskData();
                }
                else if (response.Type.ToLower() == GmType.chgachievement.ToString())
                {

                    textt.text += "保存成功" + "\n";
                    for (int i = 0; i < response.Id.Count; i++)
                    {
                        AchievementManager m_AchievementManager = GameKernel.Get<AchievementManager>();
                        // Achievement ids are used as string keys without parsing; each
                        // achievement is marked waitToGet and saved before the next one.
                        Achievement _mAchievement = m_AchievementManager.DicAchievement[response.Id[i]];
                        _mAchievement.waitToGet = true;
                        m_AchievementManager.GMSaveAchievement();
                    }
                }
                else if (response.Type.ToLower() == GmType.newquest.ToString())
                {

                    textt.text += "保存成功" + "\n";
                    DailyTaskSystem _mDailyTaskSystem = GameKernel.Get<DailyTaskSystem>();
                    _mDailyTaskSystem.GetTaskData();
                }
                else if (response.Type.ToLower() == GmType.addelo.ToString())
                {
                    // addelo writes no success line; it only refreshes the rank, star and ELO
                    // displays held by LevelCreation.
                    RankingMgr.Instance().SetStarCountAndEloScore(LevelCreation.Instance.AnimationRankSwf, LevelCreation.Instance.AnimationRandDownSwf, LevelCreation.Instance.AnimationStarSwf, LevelCreation.Instance.ELOLabel);
                }
                else if (response.Type.ToLower() == GmType.playerexist.ToString())
                {
                    // A non-empty Id list must carry at least two entries, because Id[0] and Id[1]
                    // are parsed as the first and third arguments of GotoBattleScene; an empty
                    // list does nothing.
                    if (response.Id.Count != 0)
                    {
                        LevelCreation.Instance.GotoBattleScene(int.Parse(response.Id[0]), null, int.Parse(response.Id[1]));
                    }
                }
                else if (response.Type.ToLower() == GmType.deluser.ToString())
                {

                    textt.text += "保存成功" + "\n";
                    // Matches the local clearcache action, but runs only after the server reports
                    // success.
                    PlayerPrefs.DeleteAll();
                    Utility.Restart();
                }
                else
                {
                    // Any other reply type only logs success.
                    textt.text += "保存成功" + "\n";
                }
            }
            
        }

      
    }
