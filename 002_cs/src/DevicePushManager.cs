/*
 * Implements IInitializeable with empty Initialize and UnInitialize bodies, so neither call has
 * any effect; the push-notification field is only declared.
 */
using Framework;
public class DevicePushManager : IInitializeable
{
    private PushNotificationsAndroid m_PushNotificationsAndroid;

    // 初始化
    public void Initialize()
    {
    }

    // 反初始化
    public void UnInitialize()
    {
    }

    private void PushNotificationMonobehavior_PushTokenReceived()
    {
    }
}
