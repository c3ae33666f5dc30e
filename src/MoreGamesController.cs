/*
 * Fetches a cross-promotion entry from a web service and exposes the promoted game's name, link
 * and icon. Start waits for ResourcesManager to be ready, then StartDownloading checks the session
 * count before DownloadData requests JSON. ParseData rebuilds the icon from PlayerPrefs when the
 * cached timestamp matches; otherwise DownloadGameIcon fetches and caches it. The static
 * MoreGamesDownloaded action reports true or false to listeners, and a separate promo image is
 * fetched when the promoted key equals driftZone2Key. Only the first instance survives, tracked by
 * the static objCreated flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class MoreGamesController : MonoBehaviour
{
    private static bool objCreated = false;
    private static MoreGamesController _instance;
    /// <summary>
    /// Starts as an empty lambda, so it can be invoked without a null check while no listener is
    /// attached.
    /// </summary>
    public static System.Action<bool> MoreGamesDownloaded = (succedded) => {};
    
    public MoreGamesFunkyButton button;

    #region Getters

    public static MoreGamesController instance
    {
        get
        {
            if(_instance == null)
            {
                // Falls back to a scene search when read before Awake sets the field or after the
                // instance is destroyed.
                _instance = FindObjectOfType<MoreGamesController>();
            }
            return _instance;
        }
    }
    #endregion

    private void Awake()
    {
        if (!objCreated)
        {
            objCreated = true;
            _instance = this;

            // Passing the component keeps its whole GameObject across scenes; later copies destroy
            // only their component.
            DontDestroyOnLoad(this);
        }
        else
            DestroyImmediate(this);
    }

    void Start()
    {
        if(ResourcesManager.ready)
        {
            StartDownloading();
        }
        else
        {
            // Each later firing of the event calls StartDownloading again; FetchMoreGamesData
            // returns early once data is in.
            ResourcesManager.OnResourcesUpdated += StartDownloading;
        }
    }

    private void StartDownloading()
    {
        // Below the minimum session count, the promo is reported unavailable without a network
        // request, for example 2 sessions against a minimum of 3.
        if(GameSettings.NUMBER_OF_SESSIONS < ResourcesData.moreGamesButtonMinSession.value)
        {
            MoreGamesDownloaded(false);
            return;
        }
        FetchMoreGamesData();
    }
    [Header("Setup")]
    public bool showDebug;

    public string appKey = "YOUR_APP_KEY";
    public string defaultURL = "http://promo-service.example/getdata";

    [Header("Downloaded data")]
    public string gameName = string.Empty;
    public string link = string.Empty;
    public Texture2D gameIcon;

    public bool dataDownloaded;

    public Texture2D drift2Promo;
    private bool initialized;
    private readonly string driftZone2Key = "YOUR_PROMOTED_GAME_KEY";
    public System.Action OnDrift2PromoDownloaded = () => {};
    public bool drift2PromoDownloaded;
    private bool isDownloading;
    public void FetchMoreGamesData()
    {
        // Nothing happens once data is in or while a request is still running.
        if(dataDownloaded)
            return;
        if(!isDownloading)
            StartCoroutine(DownloadData());
    }
    
    

    private void Log(object msg)
    {
        if(!showDebug)
        {
            return;
        }
        Debug.Log(msg);
    }

    private void ParseData(string json)
    {
        if(string.IsNullOrEmpty(json))
        {
            MoreGamesDownloaded(false);
            return;
        }

        // Works on a JSON object. Missing "game" keys or malformed input throw, and DownloadData
        // answers false for them.
        Dictionary<string, object> dict = Json.Deserialize(json) as Dictionary<string, object>;
        // Responses without promotion or game keys return without raising MoreGamesDownloaded.
        if(dict.ContainsKey("promotion"))
        {
            Dictionary<string, object> promotion = dict["promotion"] as Dictionary<string, object>;
            if(promotion.ContainsKey("game"))
            {
                Dictionary<string, object> game = promotion["game"] as Dictionary<string, object>;

                gameName = game["name"] as string;
                link = game["link"] as string;

                string gameKey = game["key"] as string;

                // Identifies the icon version and is compared with the value saved under
                // promotion_ plus the key.
                int timestamp = System.Convert.ToInt32(game["icon_timestamp"]);
                string iconLink = game["icon"] as string;

                if(showDebug)
                {
                    foreach(KeyValuePair<string, object> kp in game)
                    {
                        Debug.Log(kp.Key + " :: " + kp.Value); 
                    }
                }

                // The extra promo image downloads alongside the icon path below, independent of
                // its outcome.
                if(gameKey == driftZone2Key)
                {
                    StartCoroutine(DownloadDrift2Promo());
                }

                // The promotion key is written only after an icon is cached, so its presence means
                // the icon, width and height keys were written too.
                if(PlayerPrefs.HasKey("promotion_" + gameKey))
                {
                    int savedTimestamp = System.Convert.ToInt32(PlayerPrefs.GetString("promotion_" + gameKey));
                    // For example, saved 5 and received 6 downloads the icon again; saved 6 and
                    // received 6 rebuilds it from the Base64 PNG.
                    if(savedTimestamp != timestamp)
                    {
                        Log("game downloaded before, but new icon");
                        StartCoroutine(DownloadGameIcon(iconLink, gameKey, timestamp));
                    }
                    else
                    {
                        Log("game downloaded before, same data");
                        int width = PlayerPrefs.GetInt("icon_width_" + gameKey);
                        int height = PlayerPrefs.GetInt("icon_height_" + gameKey);
                        // The size is provisional; LoadImage replaces the texture contents with
                        // the decoded image.
                        gameIcon = new Texture2D(width, height);
                        gameIcon.LoadImage(System.Convert.FromBase64String(PlayerPrefs.GetString("icon_" + gameKey)));
                        dataDownloaded = true;

                        if(MoreGamesDownloaded != null)
                            MoreGamesDownloaded(true);
                    }
                }
                else
                {
                    Log("totally new data");
                    StartCoroutine(DownloadGameIcon(iconLink, gameKey, timestamp));
                }

            }
        }
    }

    private IEnumerator DownloadDrift2Promo()
    {
        Log("Downloading icon");
        WWW www = new WWW("http://drift-promo.example/driftpromo.png");
        yield return www;
        if(string.IsNullOrEmpty(www.error))
        {
            drift2Promo = www.texture;
            drift2PromoDownloaded = true;
            if(OnDrift2PromoDownloaded != null)
                OnDrift2PromoDownloaded();
        }
        else
        {
            Log("Failed to connected to Drift server. " + www.error);
        }
    }

    private IEnumerator DownloadGameIcon(string url, string gameKey, int timpestamp)
    {
        Log("Downloading icon");
        WWW www = new WWW(url);
        yield return www;
        if(string.IsNullOrEmpty(www.error))
        {
            gameIcon = www.texture;
            // Stored as Base64 PNG text because PlayerPrefs holds only strings and numbers.
            byte[] byteArray = gameIcon.EncodeToPNG();

            PlayerPrefs.SetString("icon_" + gameKey, System.Convert.ToBase64String(byteArray));
            PlayerPrefs.SetInt("icon_width_" + gameKey, gameIcon.width);
            PlayerPrefs.SetInt("icon_height_" + gameKey, gameIcon.height);
            PlayerPrefs.SetString("promotion_" + gameKey, timpestamp.ToString());
            // Writes the timestamp after the icon data and then flushes, so the saved version
            // matches the cached icon.
            PlayerPrefs.Save();

            dataDownloaded = true;

            if(MoreGamesDownloaded != null)
                MoreGamesDownloaded(true);
        }
        else
        {
            MoreGamesDownloaded(false);
            Log("Failed to connected to PromoHub server. " + www.error);
        }
    }

    private IEnumerator DownloadData()
    {
        // Blocks FetchMoreGamesData from starting another request until this one finishes, whether
        // it succeeds or fails.
        isDownloading = true;
        string platform = PluginsConfiguration.isForAmazon ? "amazon" : "android";
        WWW www = new WWW(defaultURL + "?key=" + appKey + "&platform=" + platform);
        yield return www;
        if(string.IsNullOrEmpty(www.error))
        {
            // Parsing exceptions are reported as failure, and isDownloading is still cleared
            // afterwards.
            try
            {
                ParseData(www.text);
            }
            catch(System.Exception)
            {
                MoreGamesDownloaded(false);
            }
        }
        else
        {
            MoreGamesDownloaded(false);
            Log("Failed to connected to PromoHub server. " + www.error);
        }
        isDownloading = false;
    }
}
