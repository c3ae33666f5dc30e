using UnityEngine;

/// <summary>
/// A bar of the garage that shows one tuning stat of the current car by its length.
/// </summary>
public class Bar_CarStats : MonoBehaviour
{
    public static System.Action UpdateBar;

    public CarStatEnum stat;

    void OnEnable()
    {
        carStat.UpdateStatHandler_Add(Refresh, stat);
        UpdateBar += Refresh;
        Refresh();
    }

    void OnDisable()
    {
        carStat.UpdateStatHandler_Minus(Refresh, stat);
        UpdateBar -= Refresh;
    }

    void Refresh()
    {
        if (CurrentCar.car == null)
        {
            return;
        }
        Vector3 scale = transform.localScale;
        scale.x = CurrentCar.car.CarStat(stat).relativeValue;
        transform.localScale = scale;
    }
}
