/*
 * Keeps the selectable wheel rims in groups and applies the chosen rim and wheel size to the
 * current car. A group index plus an index within that group picks the rim. Next and Previous roll
 * into the neighbouring group at either end and, when ids_groups is non-empty, skip groups it
 * doesn't list. Each change saves and then rebuilds the four wheels through AttachToCurrentCar.
 */
using UnityEngine;
using System.Collections.Generic;
using Stuff;

public class RimsContainer : SingletonBehaviour<RimsContainer>, IItemsContainer
{
    public List<Rim> rims = new List<Rim>();
    public List<RimsGroup> groupe_of_rims = new List<RimsGroup>();

    private int id_in_group;
    private int id_group;

    public int wheelId;

    public List<Mesh> WheelMesh;
    public List<float> RimsDimeter;

    /// <summary>
    /// Wraps id_group into range on every read, so an overstepped index still selects a group; at
    /// least one group is required.
    /// </summary>
    public RimsGroup currentRimsGroup
    {
        get
        {
            id_group = id_group % groupe_of_rims.Count;
            return groupe_of_rims[id_group];
        }
    }

    public Rim currentRim
    {
        get
        {
            id_in_group = id_in_group % currentRimsGroup.objects_in_group.Count;
            return currentRimsGroup.objects_in_group[id_in_group];
        }
    }

    /// <summary>
    /// Sorts first so that stored indices refer to the sorted order, then gives each rim a
    /// back-reference to its group.
    /// </summary>
    public void Awake()
    {
        rims.Sort();
        groupe_of_rims.Sort();

        foreach (var group in groupe_of_rims)
        {
            group.Sort();
            foreach (var rim in group.objects_in_group)
            {
                rim.rimGroup = group;
            }
        }
    }

    /// <summary>
    /// Steps forward with wraparound, repeating until the index is listed in ids_groups when that
    /// list is non-empty, and then starts at the group's first rim.
    /// </summary>
    private void Next_Group()
    {
        if (ids_groups == null || ids_groups.Count == 0)
        {
            id_group = (id_group + 1) % groupe_of_rims.Count;
        }
        else
        {
            do
            {
                id_group = (id_group + 1) % groupe_of_rims.Count;
            } while (!ids_groups.Contains(id_group));
        }
        id_in_group = 0;
    }

    private void Previos_Group()
    {
        if (ids_groups == null || ids_groups.Count == 0)
        {
            // Adding Count keeps the value non-negative: with 3 groups and id_group 0 this gives
            // (3+0-1)%3 = 2.
            id_group = (groupe_of_rims.Count + id_group - 1) % groupe_of_rims.Count;
        }
        else
        {
            do
            {
                id_group = (groupe_of_rims.Count + id_group - 1) % groupe_of_rims.Count;
            } while (!ids_groups.Contains(id_group));
        }
        // Moving backwards lands on the new group's last rim.
        id_in_group = currentRimsGroup.objects_in_group.Count - 1;
    }

    public void Next()
    {
        id_in_group++;

        if (id_in_group >= currentRimsGroup.objects_in_group.Count)
        {
            Next_Group();
        }
        // The rim is shown even when Save skips it because it isn't owned.
        Save();
        AttachToCurrentCar();
    }

    public void Previous()
    {
        id_in_group--;
        
        if (id_in_group < 0)
        {
            Previos_Group();
        }
        Save();
        AttachToCurrentCar();
    }

    public void NextSize()
    {
        wheelId = (wheelId + 1) % WheelMesh.Count;
        AttachToCurrentCar();
        SaveWheelSize();
    }

    public void PreviousSize()
    {
        // Example with 3 meshes: wheelId 0 becomes (0-1+3)%3 = 2.
        wheelId = (wheelId - 1 + WheelMesh.Count) % WheelMesh.Count;
        AttachToCurrentCar();
        SaveWheelSize();
    }

    private void SaveWheelSize()
    {
        // Wheel size is stored separately for each car, keyed by the car's prefs id.
        PlayerPrefs.SetInt("car_wheelsize" + CurrentCar.carParametrs.id_prefsCopy, wheelId);
    }

    static public bool AllRims
    {
        get { return PlayerPrefsX.GetBool("have_all_rims", false); }
        set { PlayerPrefsX.SetBool("have_all_rims", value); }
    }

    public void Save()
    {
        if (currentRim.possesion || RimsContainer.AllRims)
        {
            currentRimsGroup.Save();
            currentRim.Save();
        }
    }

    public void Load()
    {
        bool have_all_rims = RimsContainer.AllRims;

        // id_group must be set before the second Load, because currentRimsGroup reads it.
        id_group = groupe_of_rims[0].Load();
        id_in_group = currentRimsGroup.objects_in_group[0].Load();

        foreach (var r in groupe_of_rims)
        {
            foreach (var ro in r.objects_in_group)
            {
                ro.LoadPossesion();

                if (have_all_rims)
                {
                    ro.possesion = true;
                }
            }
        }

        //wheelMesh
        wheelId = PlayerPrefs.GetInt("car_wheelsize" + CurrentCar.carParametrs.id_prefsCopy, CurrentCar.carParametrs.default_wheel_size);
        wheelId = wheelId % WheelMesh.Count;

        AttachToCurrentCar();
    }

    public List<int> ids_groups;

    public void InstantiateRimAndResetTransform(Transform parent)
    {
        // Counting down keeps each index valid while existing rims are removed.
        for (int i = parent.childCount - 1; i >= 0; --i)
        {
            Destroy(parent.GetChild(i).gameObject);
        }

        parent.gameObject.GetComponent<MeshFilter>().mesh = this.WheelMesh[wheelId];

        var gobj = Instantiate(currentRim.rim) as GameObject;
        TransformUtilities.SetParentAndResetTransform(gobj, parent.gameObject, true);
        // RimsDimeter is indexed like WheelMesh, so both lists need an entry for every wheel size.
        gobj.transform.localScale = Vector3.one * RimsDimeter[wheelId];
    }

    public void AttachToCurrentCar()
    {
        RimsColorContainer.Instance.Load();
        RimsColorContainer.Instance.AttachToCurrentCar();

        //Фиксим цвет и диски на админских тачках
        if (!CurrentCar.car.possesion)
        {
            // These assignments overwrite the in-memory indices, so a later Next or Previous
            // continues from the pinned rim.
            if (CurrentCar.car.id_prefs == 9) { id_group = 3; id_in_group = 2; }

            if (CurrentCar.car.id_prefs == 5) { id_group = 0; id_in_group = 1; }

            if (CurrentCar.car.id_prefs == 8) { id_group = 3; id_in_group = 6; }

            if (CurrentCar.car.id_prefs == 4) { id_group = 1; id_in_group = 1; }

            if (CurrentCar.car.id_prefs == 7) { id_group = 3; id_in_group = 6; }
        }

        this.InstantiateRimAndResetTransform(CurrentCar.carVisual.MeshFL);
        this.InstantiateRimAndResetTransform(CurrentCar.carVisual.MeshFR);
        this.InstantiateRimAndResetTransform(CurrentCar.carVisual.MeshRL);
        this.InstantiateRimAndResetTransform(CurrentCar.carVisual.MeshRR);
    }

    /// <summary>
    /// When all rims are unlocked, marks the current rim as owned before returning it.
    /// </summary>
    public PlayerItem GetPlayerItem()
    {
        if (AllRims)
        {
            this.currentRim.possesion = true;
        }

        return this.currentRim;
    }
}
