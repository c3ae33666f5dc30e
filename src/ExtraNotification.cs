/// <summary>
/// Shows a notification window by switching its object on.
/// </summary>
public class ExtraNotification : SingletonBehaviour<ExtraNotification>
{
    public void ShowSomething(ExtraNotificationWindow window)
    {
        window.gameObject.SetActive(true);
    }
}
