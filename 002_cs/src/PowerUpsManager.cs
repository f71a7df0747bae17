/*
 * Singleton that builds the power-up rotation and starts power-up effects. Awake drops deactivated
 * entries from PowerUps, collects every type with a global level above zero into
 * AvailablePowerUps, sets each matching entry's CurrentPowerUpLevel, adds one tree node per match,
 * then randomizes the nodes. PowerUpConsumption starts the StartNewPowerUp coroutine, cancelling
 * the previous non-Logistic consumption first; that coroutine spawns the consumption object and
 * switches to power-up music for long ShootFrequency or Invincibility effects. The static
 * PlayingPowerUpMusic counter is shared by all running coroutines, so only the first one starts
 * the music.
 */
using System;
using System.Collections.Generic;
using LockStep;
using UnityEngine;

/// <summary>
/// 道具管理器
/// </summary>
public class PowerUpsManager : MonoBehaviour
{
    #region Instance
    /// <summary>
    /// Set in Awake; the static helpers and PowerUpsTree read through it, so they need Awake to
    /// have run.
    /// </summary>
    public static PowerUpsManager Instance;
    //正在播放的音乐数量
    public static int PlayingPowerUpMusic = 0;
    public static bool LockLogistic = false;
    #endregion
    #region Variables
    /// <summary>
    /// 丢弃道具是否掉落道具
    /// </summary>
    [HideInInspector]
    public bool DroppedPowerUp;
    #region 道具
    /// <summary>
    /// 所有道具的信息
    /// </summary>
    public List<PowerUpsInfos> PowerUps;

    /// <summary>
    /// 当前道具的信息
    /// </summary>
    public PowerUpsInfos CurrentPowerInfo;

    /// <summary>
    /// 道具消耗预制体
    /// </summary>
    public GameObject ConsumptionReference;

    [HideInInspector]
    public GameObject Container;
    /// <summary>
    /// 当前道具Icon
    /// </summary>
    public GameObject IconContainer;

    /// <summary>
    /// 当前道具标签
    /// </summary>
    public UILabel Label;

    [HideInInspector]
    public float FlashValue;
    /// <summary>
    /// 当前道具持⽤⽤时间
    /// </summary>
    public float PowerUpsAddDuration;

    #endregion
    #region BumpCurve
    /// <summary>
    /// 弹跳轨迹
    /// </summary>
    public SpritePartCurve BumpCurve;
    #endregion

    #region BumpCurveDesc
    /// <summary>
    /// 弹跳轨迹
    /// </summary>
    public SpritePartCurve BumpCurveDesc;
    #endregion
    #region BumpSameSize
    /// <summary>
    /// 弹跳轨迹
    /// </summary>
    public SpritePartCurve BumpSameSize;
    #endregion
    #region FallingCartridgeCurve
    /// <summary>
    /// 子弹掉落轨迹
    /// </summary>
    public SpritePartCurve FallingCartridgeCurve;
    #endregion
    #region FallingCartridgeRotationCurve
    /// <summary>
    /// 子弹掉落旋转速度
    /// </summary>
    public SpritePartCurve FallingCartridgeRotationCurve;
    #endregion
    #region PowerUpSpeedCurve
    /// <summary>
    /// PowerUpSpeedCurve
    /// </summary>
    public SpritePartCurve PowerUpSpeedCurve;
    #endregion
    #region TankInvokation
    /// <summary>
    /// 坦克召唤参考
    /// </summary>
    public GameObject TankInvokationReference;

    /// <summary>
    /// 召唤信息
    /// </summary>
    public TankInvokationInformations TankInvokationInformationsRef;
    #endregion
    #region SkyFallingCurve
    /// <summary>
    /// 天空下落曲线
    /// </summary>
    public AnimationCurve SkyFallingCurve;
    #endregion
    #region WarningDisplayCurve
    /// <summary>
    /// 天空警告显示曲线
    /// </summary>
    public AnimationCurve WarningDisplayCurve;
    #endregion
    #region Laser
    /// <summary>
    /// 激光材质
    /// </summary>
    public Material Laser;
    #endregion
    /// <summary>
    /// 掉落道具概率
    /// </summary>
    [Range(0, 100)]
    public int DropChance = 20;
    /// <summary>
    /// 可用的道具列表
    /// </summary>
    [HideInInspector]
    public List<PowerUpsType> AvailablePowerUps = new List<PowerUpsType>();
    /// <summary>
    /// 道具列表
    /// </summary>
    public List<PowerUpsType> PowerUpsInfosList = new List<PowerUpsType>();

    /// <summary>
    /// 道具树
    /// </summary>
    [HideInInspector]
    public PowerUpsTree PowerUpsTreeRef = new PowerUpsTree();

    #region Animation
    /// <summary>
    /// 独⽴动画
    /// </summary>
    [HideInInspector]
    public List<UnitAnimation> IndependantAnimations;
    #endregion

    #endregion

    #region Getters
    /// <summary>
    /// 获取道具词典
    /// </summary>
    /// <returns></returns>
    public Dictionary<PowerUpsType, System.Delegate> PowerUpsDico
    {
        get { return m_powerUpsDictionary; }
    }

    /// <summary>
    /// 获取动态道具时间
    /// </summary>
    public float ActualPowerUpTime
    {
        get { return m_actualPowerUpTime; }
        set { m_actualPowerUpTime = value; }
    }

    /// <summary>
    /// 获取当前启用的道具
    /// </summary>
    public PowerUpsType PowerUp
    {
        get { return m_powerUp; }
    }

    /// <summary>
    /// 获取当前的持续时间
    /// </summary>
    public float Durability
    {
        get { return m_durability; }
    }
    #endregion

    #region EngineMethod
    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        // LockLogistic is static and outlives this object, so it is reset here each time a manager
        // wakes.
        Instance = this;
        LockLogistic = false;
        // Copied before the availability pass, so GlobalsVariables.Invincibility decides whether
        // Invincibility becomes available.
        GlobalsVariables.PowerUpsLevel[(int)PowerUpsType.Invincibility] = GlobalsVariables.Invincibility;
        IndependantAnimations = new List<UnitAnimation>();

        for (int powerUpIndex = 0; powerUpIndex < PowerUps.Count; ++powerUpIndex)
        {
            if (PowerUps[powerUpIndex].Deactivate)
            {
                GlobalsVariables.PowerUpsLevel[(int)PowerUps[powerUpIndex].PowerUpType] = 0;
                // Remove shifts later entries down; stepping the index back makes the loop check
                // the entry that moved into this slot.
                PowerUps.Remove(PowerUps[powerUpIndex]);
                powerUpIndex--;
            }
        }

        // Covers types from ShootFrequency up to but not including Count, that is 1, 2 and 3; None
        // is never listed.
        for (int powerUpsCount = (int)PowerUpsType.ShootFrequency; powerUpsCount < (int)PowerUpsType.Count; powerUpsCount++)
        {
            PowerUpsInfosList.Add((PowerUpsType)powerUpsCount);

            // A type is available only with a level above zero. For example, levels 2, 0 and 1 for
            // types 1, 2 and 3 make ShootFrequency and Logistic available.
            if (GlobalsVariables.PowerUpsLevel[powerUpsCount] > 0)
                AvailablePowerUps.Add((PowerUpsType)powerUpsCount);
        }


        // powerUpCount numbers the nodes in the order they are added; powerUpIndx is the position
        // in AvailablePowerUps.
        int powerUpCount = 0;
        int powerUpIndx = 0;
        foreach (var availablePowerUp in AvailablePowerUps)
        {
            foreach (var availablePowerUpInfo in Instance.PowerUps)
            {
                if (availablePowerUpInfo.PowerUpType == availablePowerUp)
                {
                    // Both branches store the stored level minus one and add a node, so a level of
                    // 2 becomes CurrentPowerUpLevel 1; only the order of the two steps differs.
                    if (availablePowerUpInfo.CumulativeEffects)
                    {
                        availablePowerUpInfo.CurrentPowerUpLevel = GlobalsVariables.PowerUpsLevel[(int)availablePowerUpInfo.PowerUpType] - 1;
                        PowerUpsTreeRef.AddPowerUp(availablePowerUpInfo.PowerUpType, powerUpCount, powerUpIndx);
                        powerUpCount++;
                    }
                    else
                    {
                        PowerUpsTreeRef.AddPowerUp(availablePowerUpInfo.PowerUpType, powerUpCount, powerUpIndx);
                        powerUpCount++;
                        availablePowerUpInfo.CurrentPowerUpLevel = GlobalsVariables.PowerUpsLevel[(int)availablePowerUpInfo.PowerUpType] - 1;
                    }
                }
            }

            powerUpIndx++;
        }
        // Each node here holds a single entry, so its random inner index comes out 0.
        PowerUpsTreeRef.RandomizeOrder();
    }

    /// <summary>
    /// 根据类型标签返回道具信息
    /// </summary>
    /// <param name="powerType">参数类型</param>
    /// <returns>道具信息</returns>
    public PowerUpsInfos GetPowerUpInfos(PowerUpsType powerType)
    {
        // Returns the first entry of the given type, searched through the singleton's list.
        foreach (var powerUpsInfos in Instance.PowerUps)
        {

            if (powerUpsInfos.PowerUpType == powerType)
            {

                return powerUpsInfos;
            }
        }

        // If no entry matches, the current power-up info is returned instead of null.
        return CurrentPowerInfo;
    }

    /// <summary>
    /// 根据序号返回道具信息
    /// </summary>
    /// <param name="index">参数序号</param>
    /// <returns>道具信息</returns>
    public static PowerUpsInfos GetStaticPowerUpInfos(int index)
    {
        // The index goes straight into the list without a bounds check, and it counts positions
        // after Awake has removed the deactivated entries.
        return Instance.PowerUps[index];
    }

    public void PowerUpConsumption(Squad squad, PowerUpsType powerupType, float durability, PowerUpsType type, bool IsRealPowerUp)
    {
        // Once the fight has ended, no new power-up is started.
        if (ClassicGameplay.Instance.State == ClassicGameplay.GameState.FightEnd)
        {
            return;
        }
        // A running non-Logistic consumption is killed, and the new one starts 0.1 s later. A
        // Logistic request, or one with nothing running, starts at once and leaves the previous
        // consumption alive.
        if (m_couroutine != null && type != PowerUpsType.Logistic)
        {
            m_couroutine.GetComponent<PowerUpConsumption>().KillConsumption();
            StartCoroutine(StartNewPowerUp(squad, powerupType, durability, 0.1f, IsRealPowerUp));
        }
        else
        {
            StartCoroutine(StartNewPowerUp(squad, powerupType, durability, 0, IsRealPowerUp));
        }
    }
    /// <summary>
    /// 强制杀死当前的正在拉的判定消息
    /// </summary>
    public void KillCurrentComsumption()
    {
        // Only the latest non-Logistic consumption is tracked, so a Logistic consumption cannot be
        // killed here.
        if (m_couroutine != null)
        {
            m_couroutine.GetComponent<PowerUpConsumption>().KillConsumption();
        }
    }
    public void PowerUpConsumption(Squad squad, PowerUpsType powerupType, float durability, bool IsRealPowerUp)
    {
        // Forwards with CurrentPowerInfo's type as the type tested against Logistic, and with true
        // as the real flag.
        PowerUpConsumption(squad, powerupType, durability, CurrentPowerInfo.PowerUpType, true);
    }

    /// <summary>
    /// 启动道具系统
    /// </summary>
    /// <param name="squad">小队</param>
    /// <param name="powerupType">道具类型</param>
    /// <param name="durability">持续时间</param>
    /// <param name="waitTime">等待时间</param>
    /// <returns></returns>
    private System.Collections.IEnumerator StartNewPowerUp(Squad squad, PowerUpsType powerupType, float durability, float waitTime, bool IsRealPowerUp)
    {

        // A zero wait starts in the same frame; a positive wait lets the killed consumption shut
        // down first.
        if (waitTime > 0)
            yield return new WaitForSeconds(waitTime);


        m_powerUp = powerupType;
        m_durability = durability;
        // Time.time is scaled game time, so pausing through the time scale stretches the music
        // window.
        float startTime = Time.time;

        GameObject powerUpConsumption = Instantiate(ConsumptionReference, Vector3.zero, Quaternion.identity) as GameObject;
        powerUpConsumption.GetComponent<PowerUpConsumption>().Init(squad);
        powerUpConsumption.name = "PowerUpConsumption";
        // Logistic consumptions are not recorded, so they never replace the one that later calls
        // can kill.
        if (powerupType != PowerUpsType.Logistic)
        {
            m_couroutine = powerUpConsumption;
        }
        powerUpConsumption.GetComponent<PowerUpConsumption>().IsRealPowerUp = IsRealPowerUp;

        // Music runs only for ShootFrequency or Invincibility lasting over 3 s; every other case
        // ends the coroutine after the consumption is spawned.
        if (durability > 3f && (powerupType == PowerUpsType.ShootFrequency || powerupType == PowerUpsType.Invincibility))
        {
            PlayingPowerUpMusic++;
            // The counter is incremented first, so only the call that raises it from 0 to 1 pauses
            // the current music and starts the power-up track.
            if (PlayingPowerUpMusic < 2)
            {
                MusicsManager.Instance.PauseCurrentMusic();
                AudioController.PlayMusic("Mus_PowerUp");
            }
        }
        else
        {
            yield break;
        }
        // Ends early if the end window is already reached, undoing the increment so the counter
        // stays balanced.
        if (Time.time - startTime > durability - 2f)
        {
            PlayingPowerUpMusic--;
            yield break;
        }
        // Polls every 0.1 s until two seconds before the end; with a durability of 10 it stops
        // after about 8 s.
        while (Time.time - startTime < durability - 2f)
        {
            yield return new WaitForSeconds(0.1f);

        }
        PlayingPowerUpMusic--;
        // The end sound needs both no other power-up music running and the fight already ended.
        if (PlayingPowerUpMusic < 1 && ClassicGameplay.Instance.State == ClassicGameplay.GameState.FightEnd)
        {
            AudioController.Play("Misc_Special_PowerUp_End");
        }
    }


    #endregion

    #region Subclasses
    [Serializable]
    public enum AnimationTypes
    {
        Bump = 0,
        Flash = 1,
        Halo = 2,
        Resize = 3,
        BumpXY = 4,
        MuzzleFlash = 5
    }

    /// <summary>
    /// 道具动画信息
    /// </summary>
    [Serializable]
    public class PowerUpsAnimationsInfos
    {
        /// <summary>
        /// 道具动画信息名称
        /// </summary>
        public AnimationTypes Name;


        /// <summary>
        /// 道具动画信息类
        /// </summary>
        public UnitAnimation Class;

        /// <summary>
        /// 道具动画信息颜色
        /// </summary>
        public Color Color;

        /// <summary>
        /// 道具动画信息时长
        /// </summary>
        public float Durability;

        /// <summary>
        /// 道具动画信息等待时间
        /// </summary>
        public float TimeToWait;

        /// <summary>
        /// 道具动画信息的值
        /// </summary>
        public float Value;
    }

    /// <summary>
    /// 道具动画信息集合
    /// </summary>
    [Serializable]
    public class AnimationsInfos
    {
        /// <summary>
        /// 动画信息的名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 动画信息列表
        /// </summary>
        public List<PowerUpsAnimationsInfos> Infos;
    }

    /// <summary>
    /// 道具类型
    /// </summary>
    public enum PowerUpsType
    {
        None = 0,
        ShootFrequency = 1,
        Invincibility = 2,
        Logistic = 3,
        /// <summary>
        /// Count is the end bound of Awake's loop, so a new type has to be placed before it to be
        /// picked up there.
        /// </summary>
        Count = 4
    };

    /// <summary>
    /// 道具信息类
    /// </summary>
    [Serializable]
    public class PowerUpsInfos
    {

        /// <summary>
        /// 道具名称
        /// </summary>
        public string Name;
        /// <summary>
        /// 游戏中是否禁用
        /// </summary>
        public bool Deactivate;
        /// <summary>
        /// 道具类型
        /// </summary>
        public PowerUpsType PowerUpType;
        /// <summary>
        /// 是否增益
        /// </summary>
        public bool CumulativeEffects;

        /// <summary>
        /// 道具增益比率
        /// </summary>
        public float Value;

        /// <summary>
        /// 持续时间
        /// </summary>
        public float Durability;

        /// <summary>
        /// 增益树
        /// </summary>
        public int NodeNumberWithEffects;

        /// <summary>
        /// 当前道具级别
        /// </summary>
        public int CurrentPowerUpLevel;

        /// <summary>
        /// 当前动画信息
        /// </summary>
        public AnimationsInfos[] AnimationsInfos;
        /// <summary>
        /// 图标精灵名称
        /// </summary>
        public string SpriteName;
    }

    /// <summary>
    /// 坦克召唤信息类
    /// </summary>
    [Serializable]
    public class TankInvokationInformations
    {
        /// <summary>
        /// 召唤延迟
        /// </summary>
        public float Delay = 0.05f;

        /// <summary>
        /// 断层半径
        /// </summary>
        public float Radius = 10f;

        /// <summary>
        /// 断层伤害
        /// </summary>
        public int Damages = 2000;
    }

    /// <summary>
    /// 道具树
    /// </summary>
    [HideInInspector]
    public class PowerUpsTree
    {
        /// <summary>
        /// 当前索引目录
        /// </summary>
        public int CurrentIndex;

        /// <summary>
        /// 道具树节点列表
        /// </summary>
        public List<PowerUpsNode> Nodes;

        /// <summary>
        /// 构造方法
        /// </summary>
        public PowerUpsTree()
        {
            CurrentIndex = 0;
            Nodes = new List<PowerUpsNode>();
        }

        /// <summary>
        /// 获取树的节点数
        /// </summary>
        /// <returns></returns>
        public int GetNbNodes()
        {
            // Counts entries across all nodes, not the nodes themselves; with one entry per node
            // the two match.
            int count = 0;
            foreach (PowerUpsNode powerUp in Nodes)
            {
                count += powerUp.PowerUps.Count;
            }

            return count;
        }

        /// <summary>
        /// 随机化各节点的道具顺序
        /// </summary>
        public void RandomizeOrder()
        {
            foreach (PowerUpsNode powerUp in Nodes)
            {
                // With the integer overload the upper bound is exclusive, and for a single-entry
                // node Range(0, 0) yields 0.
                powerUp.CurrentIndex = UnityEngine.Random.Range(0, powerUp.PowerUps.Count - 1);
            }
        }

        /// <summary>
        /// 添加道具
        /// </summary>
        /// <param name="type">道具类型</param>
        /// <param name="index">道具索引</param>
        /// <param name="powerUpIndex"></param>
        public void AddPowerUp(PowerUpsType type, int index, int powerUpIndex)
        {
            // The node records only the type and the running index passed in.
            var newNode = new PowerUpsNode();
            newNode.Type = type;
            newNode.PowerUps.Add(index);
            Nodes.Add(newNode);
        }

        /// <summary>
        /// 切换道具到下一个道具
        /// </summary>
        public void SwitchToNextPowerUp()
        {
            // Advances the current node's inner index, then moves to the next node and wraps to 0
            // after the last one.
            Nodes[CurrentIndex].SwitchToNextPowerUp();
            CurrentIndex++;

            if (CurrentIndex >= Nodes.Count)
            {
                CurrentIndex = 0;
            }

        }

        /// <summary>
        /// 获取当前道具位置
        /// </summary>
        /// <returns></returns>
        public int GetCurrentPowerUpPosition()
        {
            // Returns the inner index of the current node, not the node index.
            return Nodes[CurrentIndex].CurrentIndex;
        }

        /// <summary>
        /// 获取当前道具
        /// </summary>
        /// <returns></returns>
        public int GetCurrentPowerUp()
        {
            // Reads AvailablePowerUps at the node index; the two line up position by position when
            // each available type has exactly one matching PowerUps entry.
            return (int)PowerUpsManager.Instance.AvailablePowerUps[CurrentIndex];
        }

        /// <summary>
        /// 获取当前的道具类型
        /// </summary>
        /// <returns></returns>
        public PowerUpsType GetCurrentPowerUpType()
        {
            return Nodes[CurrentIndex].Type;
        }

    }

    /// <summary>
    /// 道具树节点
    /// </summary>
    [HideInInspector]
    public class PowerUpsNode
    {
        /// <summary>
        /// 当前节点索引
        /// </summary>
        public int CurrentIndex;

        /// <summary>
        /// 当前道具类型
        /// </summary>
        public PowerUpsType Type;

        /// <summary>
        /// 道具列表，包含所有和当前同类型的道具
        /// </summary>
        public List<int> PowerUps;

        /// <summary>
        /// 构造方法
        /// </summary>
        public PowerUpsNode()
        {
            CurrentIndex = 0;
            PowerUps = new List<int>();
            Type = PowerUpsType.None;
        }

        /// <summary>
        /// 切换道具到下一级
        /// </summary>
        public void SwitchToNextPowerUp()
        {
            // Wraps to 0 after the last entry, so a single-entry node stays at 0.
            CurrentIndex++;
            if (CurrentIndex >= PowerUps.Count)
            {
                CurrentIndex = 0;
            }
        }
    }
    #endregion

    /// <summary>
    /// 当前道具管理字典
    /// </summary>
    private Dictionary<PowerUpsType, Delegate> m_powerUpsDictionary = new Dictionary<PowerUpsType, Delegate>();
    float m_actualPowerUpTime;
    /// <summary>
    /// Holds the latest non-Logistic consumption object, not a coroutine; its PowerUpConsumption
    /// component is used to kill it.
    /// </summary>
    GameObject m_couroutine;
    private PowerUpsType m_powerUp;
    /// <summary>
    /// Durability from the latest StartNewPowerUp call, read through the Durability property.
    /// </summary>
    private float m_durability;
}
