/// <summary>
/// The car the player drives, set by CarMain.SelectCar.
/// </summary>
public class CurrentCar
{
    public static Car car;
    public static CarParametrs carParametrs;
    public static CarControl carControl;
    public static CarVisual carVisual;
}
