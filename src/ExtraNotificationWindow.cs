using UnityEngine;

/// <summary>
/// A window that pops up over a menu, shown by ExtraNotification.
/// </summary>
public class ExtraNotificationWindow : MonoBehaviour
{
}
