/// <summary>
/// Scene named by MSG_SCENE_CHANGE_COMPLETE. Guide conditions name these members as strings.
/// </summary>
public enum SceneEnum
{
    Login,
    LoadingZero,
    MainCity,
    MENU,
    CreationMap,
    Selection,
    BattleScene,
    Editor,
}
