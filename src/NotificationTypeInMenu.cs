/// <summary>
/// The kinds of notification a menu can show; DEFAULT is the first, zero value.
/// </summary>
public enum NotificationTypeInMenu
{
    DEFAULT,
    ANOTHER_GAME,
    DRIFT_ZONE2,
    BEST_CHOICE,
    MOREGAMES,
    ONLOW_TIMESHIFT,
    QUALIFICATION,
    WEAPON
}
