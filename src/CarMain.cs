using System.Collections.Generic;

/// <summary>
/// Holds the cars; the one the player chose (the selection a purchase saves) is shown, becomes
/// the current car, gets its rims and its stats on the bars. The chosen car is set up when the
/// game starts.
/// </summary>
public class CarMain : SingletonBehaviour<CarMain>
{
    public List<Car> cars = new List<Car>();

    void Awake()
    {
        foreach (Car car in cars)
        {
            car.LoadPossesion();
        }
    }

    void Start()
    {
        int selected = cars[0].Load();
        foreach (Car car in cars)
        {
            if (car.id_prefs == selected)
            {
                car.Setup();
            }
        }
    }

    public void SelectCar()
    {
        int selected = cars[0].Load();
        foreach (Car car in cars)
        {
            car.car.gameObject.SetActive(car.id_prefs == selected);
            if (car.id_prefs == selected)
            {
                CurrentCar.car = car;
                CurrentCar.carParametrs = car.car;
                CurrentCar.carControl = car.carControl;
                CurrentCar.carVisual = car.car.GetComponent<CarVisual>();
            }
        }
        RimsContainer.Instance.Load();
        if (Bar_CarStats.UpdateBar != null)
        {
            Bar_CarStats.UpdateBar.Invoke();
        }
    }
}
