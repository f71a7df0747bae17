// Stand-in for the push-notification plugin's token holder.
/// <summary>
/// Push notification registration: the device token the push service gave, empty until one is
/// received (this build registers with no push service).
/// </summary>
public static class PushCommonFile
{
    public static string PushToken = string.Empty;
}
