/// <summary>
/// Android push-notification client of DevicePushManager.
/// </summary>
public class PushNotificationsAndroid
{
}
