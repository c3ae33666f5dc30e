/*
 * A purchasable rim whose group id comes from rimGroup when set, and otherwise from the base
 * item's default.
 */
using UnityEngine;
using System;

[Serializable]
public class Rim : PlayerItem, IComparable<Rim> {
	
	public GameObject rim;
	public Group<Rim> rimGroup;
	
	public Rim(){}

	
	public override int Get_id_group() {
		if(rimGroup != null) return rimGroup.id_prefs;
		return base.Get_id_group();
	}
	
	public override string Preffname() {
		return ItemType_String(ItemType.RIMS);
	}

	public int CompareTo(Rim other)
	{
		return base.CompareTo(other);
	}
}
