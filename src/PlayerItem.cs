using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerItem : IBuyable, ISaveLoad, IComparable<PlayerItem>
{
    // magic strings are good
    static Dictionary<ItemType, string> item_typeToString_dictionary = new Dictionary<ItemType, string>()
    {
        {ItemType.CARPAINT, "carpaint"},
        {ItemType.RIMS, "rims"},
        {ItemType.RIM_MATERIAL, "rims_material"},
        {ItemType.CAR_UPGRADE, "car_upgrade"},
        {ItemType.CAR, "car"},
        {ItemType.RIM_GROUP, "rim_group"},
        {ItemType.SPOILER, "spoiler"}
    };
    
    public static String ItemType_String(ItemType type)
    {
        // Throws KeyNotFoundException for a type missing from the table.
        return item_typeToString_dictionary[type];
    }
    
    // By default meaningless, every item overrides that function
    [HideInInspector]
    public virtual String Preffname() { return string.Empty; }

    // By deafilt price is 1000
    public int price = 1000;
    /// <summary>
    /// Sale price is half, using integer division: 999 becomes 499.
    /// </summary>
    public int price_on_sale { get { return price / 2; } }

    // Id group is defined for few items - rims and rim material
    public int id_group
    {
        get { return Get_id_group(); }
    }

    public virtual int Get_id_group() { return -1; }
    
    public virtual void OnPurchase() {}

    // If set on car
    public bool setOnCar = true;

    // Strings for constants
    public String prefixSetOnCar
    {
        // Selection keys are per current car, or "soc_-1" when the item is shared across cars.
        get { return "soc_" + (setOnCar ? CurrentCar.car.id_prefs : -1); }
    }

    // default ID for player prefs
    public int id_prefs_default;

    public String playerPreffsString
    {
        get { return prefixSetOnCar + Preffname() + "_" + id_group; }
    }

    public String playerPreffsStringPossesion
    {
        // Ownership key includes id_prefs, so each variant in a group is owned separately.
        get { return "pos_" + Preffname() + "_" + id_group +"_"+id_prefs; }
    }
    
    // id in Menu. If -1, ignored, this is possible to sort all lists so there
    // is one thing in diffrent lists to be at the same place
    public int id_menu;
    
    // buying functions

    public bool Buy()
    {
        // Fails without charging when cash is short; on success it charges, marks owned, saves
        // selection, then runs OnPurchase.
        int usedPrice = is_on_sale ? price_on_sale : price;
        if( usedPrice > Score.cash ) { return false; }

        Score.cash -= usedPrice;
        
        SetOwn(true);
        Save();
        OnPurchase();
        return true;
    }
    
    // if true, its owned
    public bool possesion;
    public bool default_item;

    // custom override
    public int id_prefs = 0;

    public void SetOwn( bool value )
    {
        PlayerPrefs.SetInt(playerPreffsStringPossesion, value?1:0);
        possesion = value;
    }
    
    // load & save
    public void LoadPossesion()
    {
        // Default items and free items always count as owned regardless of saved state.
        possesion = default_item
            || price == 0
            || (PlayerPrefs.GetInt(
                playerPreffsStringPossesion,
                0) == 1);
    }

    public void Save()
    { 
        // Only owned items can become the saved selection.
        if(possesion || default_item)
            PlayerPrefs.SetInt(playerPreffsString, id_prefs); 
    }
    
    public int Load() 
    { 
        return PlayerPrefs.GetInt(playerPreffsString, id_prefs_default);
    }

    // whatever, function from IComparable
    public virtual int CompareTo( PlayerItem other )
    {
        // Null sorts first.
        if (other == null)
        {
            return 1;
        }

        return id_menu.CompareTo(other.id_menu);
    }
    
    // Is linked with new item indicator
    public DateTime end_promotion_time;
    public bool is_on_sale;
    public bool is_promoted_to_be_on_sale;
}
