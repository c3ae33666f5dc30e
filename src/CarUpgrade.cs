/*
 * A purchasable body upgrade grouped under its car: Show activates its meshes and records its
 * height, and Hide deactivates them.
 */
using System;
using UnityEngine;

[Serializable]
public class CarUpgrade : PlayerItem, IComparable<CarUpgrade> {
	
	
	public float height;
	public GameObject[] meshes;
	public CarParametrs car;
	
	public CarUpgrade(){}
	
	/// <summary>
	/// Shared by all upgrades; it holds the height of the last one shown, and Hide leaves it
	/// unchanged.
	/// </summary>
	public static float currentY = 0;
	public override string Preffname() {
		return ItemType_String(ItemType.CAR_UPGRADE);
	}
	
	public override int Get_id_group() {
		return car.id_prefsCopy;
	}
	
	public void Show(){
		currentY = height;
		foreach(GameObject go in meshes){
			go.SetActive(true);
		}
	}
	
	public void Hide(){
		foreach(GameObject go in meshes){
			go.SetActive(false);
		}
	}
	
	public int CompareTo(CarUpgrade other)
	{
		return base.CompareTo(other);
	}
}
