/*
 * Keeps one persistent component that downloads remote configuration at startup and passes its
 * "defaults" key/value pairs to the Resource_Bool, Resource_Int, Resource_String and
 * Resource_Float readers. Awake keeps only the first instance alive across scenes, and Start
 * launches the GetData coroutine. When the download succeeds, GetData sets the static ready flag
 * and fires OnResourcesUpdated. Two static properties cache flags in PlayerPrefsX under the
 * inherited prefix. first_inicialization reports true only on the first session a device ever
 * reads it, and ready_first_inicialization latches true once ready has been seen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Debug = UnityEngine.Debug;

public class ResourcesManager : ResourcesData
{
   

    public bool showDebug = false;

    static bool objectCreated = false;

    /// <summary>
    /// Starts as an empty delegate, so invoking it with no subscribers does nothing; the null check
    /// in GetData only matters if someone assigns null.
    /// </summary>
    public static Action OnResourcesUpdated = delegate ()
    {
        
    };

    public static bool ready = false;

    static bool _ready_first_inicialization = false;
    static bool _rfi_inicializad = false;

    public static bool first_inicialization
    {
        get
        {
            // Reads the stored value once per run and at once overwrites it with false. The first
            // run ever gets the default true, every later run gets false, and the result is cached
            // for the rest of the session.
            if (!_fi_inicialized)
            {
                _first_inicialization = PlayerPrefsX.GetBool(prefix + "first_inicialization", true);
                PlayerPrefsX.SetBool(prefix + "first_inicialization", false);
                _fi_inicialized = true;
            }

            return _first_inicialization;
        }
    }

    public static bool ready_first_inicialization
    {
        get
        {
            if(!_rfi_inicializad)
            {
                _ready_first_inicialization = PlayerPrefsX.GetBool(prefix + "ready_first_inicialization", false);
                _rfi_inicializad = true;
            }

            // Once ready is true the flag is written to PlayerPrefsX, so later sessions report
            // true even before their own download finishes.
            if (!_ready_first_inicialization && ready)
            {
                _ready_first_inicialization = true;
                PlayerPrefsX.SetBool(prefix + "ready_first_inicialization", true);
            }

            return _ready_first_inicialization;
        }
    }


    private string url = "http://remote-config.example/getdata";

    static bool _first_inicialization = true;
    static bool _fi_inicialized = false;

    void Awake()
    {
        // The static objectCreated flag keeps the first instance. Any later copy, for example from
        // reloading the scene that holds it, is destroyed at once, before its Start can launch a
        // second download.
        if (!objectCreated)
        {
            instance = this;
            objectCreated = true;
            DontDestroyOnLoad(gameObject);
            InitializeStuff();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    void Start()
    {
        StartCoroutine(GetData());
    }

    IEnumerator GetData()
    {
        WWW www = new WWW(url);
        yield return www;

        // On a network error the coroutine stops without setting ready or raising
        // OnResourcesUpdated.
        if (www.error != null)
        {
            if (showDebug)
            {
                Debug.Log("Remote Data Manager ERROR: " + www.error);
            }
            yield break;
        }
        else
        {
            // If the body is not a JSON object, result is null and the defaults are skipped, but
            // ready is still set and the event still fires below.
            Dictionary<string, object> result = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;

            if (result != null && result.ContainsKey("defaults"))
            {
                Dictionary<string, string> defaults = DeserializeDefaults((List<object>)result["defaults"]);
                Resource_Bool.ReadAll(defaults);
                Resource_Int.ReadAll(defaults);
                Resource_String.ReadAll(defaults);
                Resource_Float.ReadAll(defaults);
            }

         

            ready = true;

            if(OnResourcesUpdated != null)
            {
                OnResourcesUpdated.Invoke();
            }

            yield break;
        }
    }

    Dictionary<string, string> DeserializeDefaults(List<object> rawData)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        foreach (var data in rawData)
        {
            var dict = data as Dictionary<string, object>;

            // Each object's values are read in pairs: the value at an even position is the key and
            // the next one is its value, so {"k":"speed","v":"3"} gives speed → "3". A key
            // repeated across objects makes Add throw.
            for (int i = 0; i < dict.Count; i += 2)
            {
                result.Add(dict.ElementAt(i).Value.ToString(), dict.ElementAt(i + 1).Value.ToString());
            }
        }

        return result;
    }

    /// <summary>
    /// Turns each JSON object into a string-to-string dictionary that keeps the object's own keys
    /// and the ToString of each value, logging every pair when showDebug is on.
    /// </summary>
    List<Dictionary<string, string>> Deserialize(List<object> inputData)
    {
        List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
        foreach (var data in inputData)
        {
            var dict = data as Dictionary<string, object>;
            Dictionary<string, string> data_dictionary = new Dictionary<string, string>();

            for (int i = 0; i < dict.Count; i++)
            {
                data_dictionary.Add(dict.ElementAt(i).Key, dict.ElementAt(i).Value.ToString());
            }

            result.Add(data_dictionary);
        }

        if (showDebug)
        {
            foreach (var dictref in result)
            {
                foreach (var dati in dictref)
                {
                    Debug.Log(dati.Key + " : " + dati.Value);
                }
            }
        }

        return result;
    }
}
