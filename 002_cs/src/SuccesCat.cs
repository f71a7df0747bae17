/// <summary>
/// Achievement category. Values are AchievementConfig.type, which is cast straight to this enum.
/// </summary>
public enum SuccesCat
{
    Attack = 1,
    Defence = 2,
    Progress = 3,
}
