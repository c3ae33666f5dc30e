/*
 * Shows a price followed by an inline cash icon. Setting price rewrites the text once Start has
 * cached the TextMesh, and Start writes the stored value.
 */
using UnityEngine;


public class QuadStrings
{
	public const string cash = "<quad material=1 size=110 x=0.0 y=0.75 width=0.25 height=0.25 />";
	public const string star = "<quad material=1 size=110 x=0.25 y=0.25 width=0.25 height=0.25 />";
	
	public const string clear = "<quad material=1 size=110 x=0.0 y=0.0 width=0.01 height=0.01 />";
}

public class PriceText : MonoBehaviour 
{
	
	public int price
	{
		get{return _price;}
		
		set 
		{
			_price = value;
			
			// Before Start has run, the value is only stored.
			if(textMesh)
			{
				SetPriceText();
			}
		}
	}
	
	TextMesh textMesh;
	
	
	void SetPriceText()
	{
		
		textMesh.text = _price + " " + QuadStrings.cash;
	}
	
	int _price;
	
	// Use this for initialization
	void Start () {
		
		
		textMesh = GetComponent<TextMesh>();
		
		SetPriceText();
	
	}
	
	
}
