/*
 * A purchasable spoiler object grouped under its car by id_prefsCopy, so car must be assigned
 * before Get_id_group is called.
 */
using System;
using UnityEngine;

[Serializable]
public class Spoiler : PlayerItem, IComparable<Spoiler>
{	
	public GameObject spoiler;
	
	public CarParametrs car;
	
	public Spoiler(){}

	public override string Preffname() {
		return ItemType_String(ItemType.SPOILER);
	}
	
	public override int Get_id_group() {
		return car.id_prefsCopy;
	}

	public int CompareTo(Spoiler other)
	{
		return base.CompareTo(other);
	}
}
