/*
 * Holds one tunable car setting as a 0–1 fraction of its min–max range, saved in PlayerPrefs per
 * car and stat type. A change through relativeValue runs the GUI handlers registered in the static
 * UpdateStat slot for that stat, then writes the absolute value into the car's carControl. The
 * constructor loads the saved fraction through the silent setter, so building a stat touches
 * neither the GUI nor the car.
 */
using UnityEngine;

// Used as an array index
public enum CarStatEnum
{
	SteerMax,
	NegativeComber,
	RearGrip,
	FrontGrip,
	Brakes,		
	Motor,
	AxisWidth,
	EnginePower
}
public class carStat
{
    public delegate void UpdateStatHandler();
    /// <summary>
    /// One multicast slot per CarStatEnum value, indexed by its integer; the enum's eight members
    /// fill all eight slots.
    /// </summary>
    public static UpdateStatHandler[] UpdateStat = new UpdateStatHandler[8];

    public static void UpdateStatHandler_Add(UpdateStatHandler obj, CarStatEnum type)
    { 
        UpdateStat[(int)type] += obj; 
    }

    public static void UpdateStatHandler_Minus(UpdateStatHandler obj, CarStatEnum type)
    { 
        UpdateStat[(int)type] -= obj;  
    }
	
	CarStatEnum type;
	Car car;
	float min;
	float max;
	float _rv;
	/// <summary>
	/// Step as a fraction of the range: min 10, max 50 gives 40 / 500 = 0.08 per press.
	/// </summary>
	float step { get { return (max - min) / (max * 10);  } }
	float defaultAbsoluteValue;
	
	public carStat(CarStatEnum type, Car car, float min, float max, float defaultValue, bool absolte = false)
	{
		this.type = type;
		this.car = car;
		this.min = min;
		this.max = max;
		if (absolte) 
		{
			defaultAbsoluteValue = defaultValue;
		} 
		else 
		{
			// A relative default is mapped into the range: min 10, max 50 and default 0.25 give
			// 20.
			defaultAbsoluteValue = min + defaultValue * (max - min);
		}
		Load();
	}

    // sets _rv *silent*
    public float relativeValueWithNoUpdatingGui
    {
        set
        {
            _rv = Mathf.Clamp01(value);
            Save();
        }
    }

	public float relativeValue
	{
		set
		{
			_rv = Mathf.Clamp01(value);
			UpdateGuiAndCar();
			Save();
		}
		get{ return _rv; }
	}
	
	public float absoluteValue
	{
		get{ return min + relativeValue * (max - min); }
	}
	
	public float defaultRelativeValue
	{
		get{ return (defaultAbsoluteValue - min) / (max - min); }
	}
	
	public string ToString(string type)
	{
		return absoluteValue.ToString(type);
	}
	
	public void UpdateStatEvent()
	{
		if (UpdateStat[(int)type] != null)
			UpdateStat[(int)type].Invoke();
	}
	
	public void UpdateGuiAndCar()
	{
		// Update gui
		if (UpdateStat[(int)type] != null)
			UpdateStat[(int)type].Invoke();
				
		UpdateCarControl();
	}
	public void Increse()
	{
		relativeValue += step;
		UpdateGuiAndCar();
		Save();
	}
	
	public void Decrese()
	{
		relativeValue -= step;
		UpdateGuiAndCar();
		Save();
	}
	
	public void Reset()
	{
		// Goes through the notifying setter, so the GUI and the car pick up the default as well.
		relativeValue = defaultRelativeValue;
	}
	
	private void Load()
	{
		// The key joins the car's id_prefs and the stat's integer; with no saved entry the default
		// fraction is used.
		relativeValueWithNoUpdatingGui = PlayerPrefs.GetFloat("cs" + car.id_prefs + "t" + (int)type, defaultRelativeValue);
	}
	
	private void Save()
	{
		PlayerPrefs.SetFloat("cs" + car.id_prefs + "t" + (int)type, relativeValue);
	}
	
	public void UpdateCarControl()
	{		
		// EnginePower has no case, so for it only the GUI handlers run; NegativeComber and
		// AxisWidth also rebuild the axis after setting their value.
		switch (type)
		{
			case CarStatEnum.NegativeComber:
				car.carControl.Negatyw = absoluteValue;
				car.carControl.UpdateAxis();
				break;
			case CarStatEnum.SteerMax:
				car.carControl.steerMax = absoluteValue;
				break;
			case CarStatEnum.RearGrip:
				car.carControl.rearSidewaysGrip = absoluteValue;
				break;
			case CarStatEnum.FrontGrip:
				car.carControl.frontSidewaysGrip = absoluteValue;
				break;				
			case CarStatEnum.Brakes:
				car.carControl.brakeForceFactor = absoluteValue;
				break;			
			case CarStatEnum.Motor:
				car.carControl.motorMax = absoluteValue;
				break;		
			case CarStatEnum.AxisWidth:
				car.carControl.AxisWidth = absoluteValue;
				car.carControl.UpdateAxis();
				break;				
		}			
	}	
}
