/*
 * A purchasable paint material grouped under its car by id_prefsCopy, so car must be assigned
 * before Get_id_group is called.
 */
using UnityEngine;
using System;

[Serializable]
public class CarPaint : PlayerItem, IComparable<CarPaint>{
	public Material material;
	public CarParametrs car;
	
	public CarPaint(){}
	
	public override string Preffname() {
		return ItemType_String(ItemType.CARPAINT);
	}
	
	public override int Get_id_group() {
		return car.id_prefsCopy;
	}

	public int CompareTo(CarPaint other)
	{
		return base.CompareTo(other);
	}
}
