using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A value of the remote config: starts at its default, takes the value the config gives it and
/// keeps it in PlayerPrefs under ResourcesData.prefix and its name.
/// </summary>
public class Resource<T>
{
    static List<Resource<T>> all = new List<Resource<T>>();

    public string name;
    public T value;
    T defaultValue;

    public Resource(string name, T value)
    {
        this.name = name;
        this.value = value;
        defaultValue = value;
        all.Add(this);
    }

    string Key
    {
        get { return ResourcesData.prefix + name; }
    }

    static T Parse(string raw)
    {
        return (T)Convert.ChangeType(raw, typeof(T), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Sets every resource of this type that the table names, and keeps the new values.
    /// </summary>
    public static void ReadAll(Dictionary<string, string> table)
    {
        foreach (Resource<T> resource in all)
        {
            string raw;
            if (table.TryGetValue(resource.name, out raw))
            {
                resource.value = Parse(raw);
                PlayerPrefs.SetString(resource.Key, raw);
            }
        }
    }

    /// <summary>
    /// Takes back the values kept by an earlier ReadAll, the defaults where none was kept.
    /// </summary>
    public static void LoadAll()
    {
        foreach (Resource<T> resource in all)
        {
            resource.value = PlayerPrefs.HasKey(resource.Key) ? Parse(PlayerPrefs.GetString(resource.Key)) : resource.defaultValue;
        }
    }
}
