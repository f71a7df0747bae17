public class GlobalsVariables
{
    #region PowerUps

    public static bool Stealth = false;

    public static int[] PowerUpsLevel = new int[6];//Every index is a powerup, and the value are its level

    public static int Invincibility = 0;//Number of invincibilitys

    public static float PowerUpDurability = 0.0f;//Length of time of freeze and accuracy powerups

    #endregion




    #region Sales

    public static float SalesUB = 1.0f;

    public static float SalesTroops = 1.0f;

    public static float SalesTraps = 1.0f;

    #endregion

    private static string m_strCurLevelName = string.Empty;
    public static string strCurLevelName
    {
        get
        {
            if (m_strCurLevelName.Length == 0)
            {
                m_strCurLevelName = UnityEngine.Application.loadedLevelName;
            }

            return m_strCurLevelName;
        }
        set
        {
            m_strCurLevelName = value;
        }
    }

    //To set debug variables. Temporal
    public class Debug
    {
        public static bool IsSummonDebug = false;

        public static bool UseUdp = true;

        public static bool IsSkipTuto = false;

        public static bool IsPVPGuideTest = false;

        public static bool IsOffline = false;

        public static bool IsUnlockAllPVP = false;

        public static string BattleSceneName = "MainBattleLevel_";

        //Boss战的场景
        public static string BossBattleSceneName = "Level_Boss";

        //引导场景
        public static string GatlinSceneName = "GuideGatlin";

        //教學關場景
        public static string TutoSceneName = "scene_tuto_micro";

        public static bool HpProDebug = false;//For Horizontal scale testing, don't change

        public static int Debug_AI_ID = 0; //For Level test who testing a level's AI ID is not zero
    }

    //Set when player gets a replay from a friend's game
    public static string ReplayServerHost = null;
    //Reference to the players's collection of cards
    public static CollectionManager Collection = null;
}
