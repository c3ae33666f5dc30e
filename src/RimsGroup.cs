/*
 * A group of rims, saved under the rim-group item type and ordered like other items.
 */
using System;
using UnityEngine;

[Serializable]
public class RimsGroup : Group<Rim>, IComparable<RimsGroup>
{
	public override string Preffname() {
		return ItemType_String(ItemType.RIM_GROUP);
	}

	public int CompareTo(RimsGroup other)
	{
		return base.CompareTo(other);
	}
}
