/*
 * A purchasable car whose tuning stats are built lazily. The first CarStat or Setup call fills
 * carStats with eight stats, taking their min, max and default values from the branch matching
 * id_prefs. It also sets hp_mul, then lets every stat push itself to the GUI and the car. hp
 * derives horsepower from the Motor stat, and a purchase unlocks a truck or new-car achievement
 * depending on isBig. Setup builds the stats before switching the camera and car managers to this
 * car.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class Car : PlayerItem, IComparable<Car> {
	public CarParametrs car;
	public bool isBig;
	
	public bool Inicialized;
	/// <summary>
	/// Keyed by the int value of CarStatEnum; replaced with a fresh dictionary on the first
	/// InicializeStats call.
	/// </summary>
	private Dictionary<int, carStat> carStats = new Dictionary<int, carStat>();
	
	/// <summary>
	/// Horsepower multiplier; it stays 1 unless an id_prefs branch below sets it.
	/// </summary>
	private float hp_mul = 1f;
	
	/// <summary>
	/// With a private constructor, no other class can create a Car with new.
	/// </summary>
	private Car(){}

	/// <summary>
	/// Looked up with GetComponent on every read, and needs car to be assigned.
	/// </summary>
	public CarControl carControl {
		get { return car.GetComponent<CarControl>(); }
	}

	/// <summary>
	/// Trucks and other cars unlock different achievements.
	/// </summary>
	public override void OnPurchase()
	{
		if (isBig)
		{
			AchievementsManager.Truck.Achieve();
		}

		else
		{
			AchievementsManager.NewCar.Achieve();
		}
	}
	
	public override string Preffname() {
		return ItemType_String(ItemType.CAR);
	}
	
	/// <summary>
	/// Cars report -1 as their group, while paints, spoilers and upgrades report their car's
	/// id_prefsCopy.
	/// </summary>
	public override int Get_id_group() {
		return -1;
	}
	
	public int CompareTo(Car other)
	{
		return base.CompareTo(other);
	}

	/// <summary>
	/// Builds the stats on first use. When id_prefs matches no branch (outside 0 to 11), the
	/// dictionary stays empty and this lookup throws KeyNotFoundException.
	/// </summary>
	public carStat CarStat(CarStatEnum type){
		InicializeStats();
		return carStats[(int)type];
	}
	
	/// <summary>
	/// Does not build the stats, so on a car never initialised it resets nothing; the bar refresh
	/// runs only if a handler is set.
	/// </summary>
	public void ResetStats(){
	
		foreach(int i in carStats.Keys){
			carStats[i].Reset();
		}
		
		if(Bar_CarStats.UpdateBar != null) Bar_CarStats.UpdateBar.Invoke();
	}
	
	/// <summary>
	/// Adds a stat once; a second call with the same type keeps the first entry.
	/// </summary>
	private void InitCarStat(CarStatEnum type, float min, float max, float defaultValue, bool absolte = false){
		if(!carStats.ContainsKey((int)type))
			carStats.Add((int)type, new carStat(type, this, min, max, defaultValue,absolte));
	}
	
	/// <summary>
	/// Example: an absolute Motor value of 2.5 with hp_mul 1.5 gives 2.5 × 1.5 × 520 / 2 = 975.
	/// </summary>
	public float hp{
		get { return CarStat(CarStatEnum.Motor).absoluteValue*hp_mul *520f/2; }
	}
	
	void InicializeStats(){ 
		// The body runs only once, and later calls return at once. Setting the public Inicialized
		// back to false makes the next call discard and rebuild every stat.
		if(!Inicialized) carStats = new Dictionary<int, carStat>();
		else return;
		
		// Each branch gives (min, max, default) for the eight stats, and only Motor is marked
		// absolute. The branches are separate ifs, but at most one can match a given id_prefs.
		if(id_prefs == 0) {
			hp_mul = 0.8f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.15f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.12f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.14f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.17f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.23f);
			InitCarStat(CarStatEnum.Motor, 1.1f, 2.5f, 1.1f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 0.3f);

		}

		if(id_prefs == 1) {
			hp_mul = 0.8f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.2337f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1645f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.2426f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.1064f);
			InitCarStat(CarStatEnum.Motor, 1.5f, 2.5f, 1.3f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 0.32f);
		}
		
		if(id_prefs == 2) {
			hp_mul = 0.95f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.1967f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f);
			InitCarStat(CarStatEnum.Motor, 1.5f, 2.5f, 1.9f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 0.5f);
		}
		
		if(id_prefs == 3) {
			hp_mul = 1.5f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.267f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f);
			// This is the widest Motor range in the table, paired with the highest hp_mul of 1.5.
			InitCarStat(CarStatEnum.Motor, 1.5f, 3.5f, 2.5f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 1f);
		}
		
		if(id_prefs==4) {
			hp_mul = 1f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.267f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.55f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f);
			InitCarStat(CarStatEnum.Motor, 1.5f, 3f, 2f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0.5f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 0.7f);
		}
		
		if(id_prefs==5) {
			hp_mul = 0.9f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.267f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 2.5f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f);
			InitCarStat(CarStatEnum.Motor, 1.5f, 3f, 2.1f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0.2f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 0.684f);
		}
		
		if(id_prefs==6) {
			hp_mul = 0.92f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.1967f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.05f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f);
			InitCarStat(CarStatEnum.Motor, 1.5f, 2.5f, 1.9f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 0.45f);
		}
		
		if(id_prefs==7) {
			hp_mul = 0.9f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.267f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 3f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f);
			InitCarStat(CarStatEnum.Motor, 1.5f, 3f, 2.1f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0.5f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 0.685f);
		}
		
		if(id_prefs==8) {
			hp_mul = 0.9f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.267f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 3f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f);
			InitCarStat(CarStatEnum.Motor, 1.5f, 3f, 2.1f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 1f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 0.685f);
		}
		
		if(id_prefs==9) {
			hp_mul = 0.95f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.1967f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.25f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f);
			InitCarStat(CarStatEnum.Motor, 1.5f, 2.5f, 1.9f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 0.5f);
		}
		
		if(id_prefs==10) {
			hp_mul = 0.9f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.15f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.12f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.14f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.17f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.23f);
			InitCarStat(CarStatEnum.Motor, 1.5f, 2.5f, 1.3f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 0.33f);

		}
		
		if(id_prefs==11) {
			hp_mul = 0.9f;

			InitCarStat(CarStatEnum.FrontGrip, 0.4f, 2f, 0.1967f);
			InitCarStat(CarStatEnum.RearGrip, 0.1f, 1f, 0.1279f);
			InitCarStat(CarStatEnum.Brakes, 4f, 20f, 0.25f);
			InitCarStat(CarStatEnum.NegativeComber, 0f, 3f, 0.25f);
			InitCarStat(CarStatEnum.SteerMax, 40f, 90f, 0.4f);
			InitCarStat(CarStatEnum.Motor, 1.5f, 2.5f, 1.9f, true);
			InitCarStat(CarStatEnum.AxisWidth, 0f, 1f, 0f);
			InitCarStat(CarStatEnum.EnginePower, 0f, 1f, 1f);
		}

		// Set before the update loop, so any CarStat call made during it returns without
		// rebuilding.
		Inicialized = true;


		foreach(int i in carStats.Keys){
			carStats[i].UpdateGuiAndCar();
		}

	}
	
	/// <summary>
	/// Stats are built first, then the camera and car managers switch over and the current car's
	/// control restarts.
	/// </summary>
	public void Setup()
	{
		InicializeStats();
		CameraManager.instance.SetupCar();
		CarMain.Instance.SelectCar();
		CurrentCar.carControl.Restart();
	}

}
