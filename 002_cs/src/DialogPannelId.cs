/// <summary>
/// Dialogs of the creation map that LevelCreation.GetDialogPanel hands out.
/// </summary>
public enum DialogPannelId
{
    WarDiary,
    DailyTask,
    Ranking,
    AchieveMent,
}
