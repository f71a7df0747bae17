using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Switches the game between its scenes: the map, the battles, their replays and the map editor.
/// A battle scene is named by its levelinfo row (sceneName, EnterSceneMode, VersusToLoad).
/// </summary>
public static class SceneSwitch
{
    /// <summary>
    /// Countdown of a battle level, parsed from levelinfo.CountDownType.
    /// </summary>
    public enum CountDownTypeEnum
    {
        None,
        LevelTime,
    }

    /// <summary>
    /// Loads a scene behind a loading screen: the scene's own loader when SceneLoaderMgr has one,
    /// else LoadingScreen, which stays until the new scene reports MSG_SCENE_INIT_COMPLETE.
    /// </summary>
    public static void StartLoading(string sceneName)
    {
        SceneLoaderMgr loaderMgr = Framework.GameKernel.Get<SceneLoaderMgr>();
        if (loaderMgr != null && loaderMgr.HasLoader(sceneName))
        {
            loaderMgr.Load(sceneName, null);
            return;
        }

        LoadingScreen.s_levelToLoad = sceneName;
        new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
    }

    /// <summary>
    /// Leaves a battle for sceneName behind the battle-result picture; the picture removes itself
    /// once the new scene reports MSG_SCENE_INIT_COMPLETE.
    /// </summary>
    public static void Switch_smallPicture(string sceneName, ArcadeToCreationScene.PictureEnum picture)
    {
        ArcadeToCreationScene.PictureToLoad = picture;
        GameObject screen = UnityEngine.Object.Instantiate(Resources.Load("ArcadeToCreationScene")) as GameObject;
        UnityEngine.Object.DontDestroyOnLoad(screen);
        Utility.LoadLevel(sceneName);
    }

    public static void GotoBattle(int levelId)
    {
        EnterBattle(levelId, CoreplayWorkMode.Normal);
    }

    /// <summary>
    /// Plays a recorded PvE battle: data is the zlib-compressed PVEBattleRaplayData.
    /// </summary>
    public static void GotoPVEReplay(byte[] data)
    {
        ReplayManager.Load();
        ReplayManager.Instance.InitInPVEReplayMode(data);
        cs.PVEBattleRaplayData replayData = ReplayManager.Instance.GetPVEReplayData();
        SummonManager.SelectedMercenaries = replayData.SelectedSoldiers;
        EnterBattle(replayData.LevelId, CoreplayWorkMode.Replay);
    }

    /// <summary>
    /// Opens the current battle level in map-editor mode (MatchBattleComLoader loads
    /// MapEditorCommon instead of GameCommon).
    /// </summary>
    public static void GotoMapEditor()
    {
        BattleDataCenter bdc = BattleDataCenter.Instance;
        bdc.WorkMode = CoreplayWorkMode.Normal;
        MatchBattleComLoader.EnterSceneMode = MatchBattleComLoader.SceneMode.MapEditor;
        GuideBattleComLoader.EnterSceneMode = GuideBattleComLoader.SceneMode.MapEditor;
        StartLoading(ResBinData.Instance.GetLevelInfoByID(bdc.BattleLevel).sceneName);
    }

    /// <summary>
    /// Starts the 3v3 PvP battle; TriVTriComLoader sets its own level.
    /// </summary>
    public static void GoTo3V3()
    {
        BattleDataCenter bdc = BattleDataCenter.Instance;
        bdc.WorkMode = CoreplayWorkMode.Normal;
        bdc.BattleMode = BattleDataCenter.EnumBattleMode.Level3V3;
        StartLoading("Level_TriVTri");
    }

    private static void EnterBattle(int levelId, CoreplayWorkMode workMode)
    {
        dataconfig.levelinfo info = ResBinData.Instance.GetLevelInfoByID(levelId);
        BattleDataCenter bdc = BattleDataCenter.Instance;
        bdc.BattleLevel = levelId;
        bdc.WorkMode = workMode;
        bdc.BattleMode = info.sceneName.StartsWith("Level_PVP") ? BattleDataCenter.EnumBattleMode.Level1V1 : BattleDataCenter.EnumBattleMode.MainBattle;
        MatchBattleComLoader.LevelId = levelId;

        // An empty EnterSceneMode is an ordinary battle.
        string mode = string.IsNullOrEmpty(info.EnterSceneMode) ? "BattleScene" : info.EnterSceneMode;
        MatchBattleComLoader.EnterSceneMode = (MatchBattleComLoader.SceneMode)Enum.Parse(typeof(MatchBattleComLoader.SceneMode), mode);
        GuideBattleComLoader.EnterSceneMode = (GuideBattleComLoader.SceneMode)Enum.Parse(typeof(GuideBattleComLoader.SceneMode), mode);

        if (string.IsNullOrEmpty(info.VersusToLoad))
        {
            StartLoading(info.sceneName);
        }
        else
        {
            LoadVersus(info.sceneName);
        }
    }

    /// <summary>
    /// PvP: the versus overlay (PVPLoadIndicator) shows both players while the battle scene loads;
    /// the overlay closes itself on the first lockstep frame.
    /// </summary>
    private static void LoadVersus(string sceneName)
    {
        PVPLoadIndicator.StartShow();
        Framework.GameKernel.StartMonoCoroutine(DoLoadVersus(sceneName));
    }

    private static IEnumerator DoLoadVersus(string sceneName)
    {
        VersusScene.LoadProgress = 0;
        AsyncOperation loading = Utility.LoadLevelAsync(sceneName);
        while (!loading.isDone)
        {
            VersusScene.LoadProgress = (int)(loading.progress * 100);
            yield return null;
        }
        VersusScene.LoadProgress = 100;
    }
}
