/*
 * A purchasable item holding a list of items; Sort uses their default comparer, so T must be
 * comparable.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class Group<T> : PlayerItem
{	
	public List<T> objects_in_group = new List<T>();
	
	public void Sort(){
		objects_in_group.Sort();
	}
	
}
