/// <summary>
/// Scene named by MSG_SCENE_CHANGE_COMPLETE. Guide conditions name these members as strings.
/// Login and MainCity (and the default value) are the main map's names in the listeners that
/// register the chat, alliance and report handlers, so they stand for CreationMap.
/// </summary>
public enum SceneEnum
{
    CreationMap,
    Login = CreationMap,
    MainCity = CreationMap,
    LoadingZero,
    MENU,
    Selection,
    BattleScene,
    Editor,
}
