using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rim colours; the chosen one is given to the rims before one is put on the wheels.
/// </summary>
public class RimsColorContainer : SingletonBehaviour<RimsColorContainer>
{
    public List<RimMaterial> colors = new List<RimMaterial>();

    private int id_color;

    public RimMaterial currentColor
    {
        get { return colors[id_color]; }
    }

    public void Load()
    {
        int saved = colors[0].Load();
        id_color = 0;
        for (int i = 0; i < colors.Count; i++)
        {
            colors[i].LoadPossesion();
            if (colors[i].id_prefs == saved)
            {
                id_color = i;
            }
        }
    }

    public void AttachToCurrentCar()
    {
        foreach (RimsGroup group in RimsContainer.Instance.groupe_of_rims)
        {
            foreach (Rim rim in group.objects_in_group)
            {
                rim.rim.renderer.sharedMaterial = currentColor.material;
            }
        }
    }
}
