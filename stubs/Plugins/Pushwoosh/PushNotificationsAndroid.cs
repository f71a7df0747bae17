// Stand-in for the Android push-notification plugin (Pushwoosh): no device, nothing is registered.
public class PushNotificationsAndroid
{
}
