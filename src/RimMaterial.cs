/*
 * A purchasable rim material, saved under its own item type and ordered by the base item
 * comparison.
 */
using System;
using UnityEngine;

[Serializable]
public class RimMaterial : PlayerItem, IComparable<RimMaterial>
{
	public Material material;
	
	public RimMaterial(){}

	public override string Preffname() {
		return ItemType_String(ItemType.RIM_MATERIAL);
	}

	public int CompareTo(RimMaterial other)
	{
		return base.CompareTo(other);
	}
}
