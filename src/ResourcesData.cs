using UnityEngine;

/// <summary>
/// The remote config's values with their defaults. ResourcesManager downloads new ones; the values
/// of the last download are kept and read back at start.
/// </summary>
public class ResourcesData : SingletonBehaviour<ResourcesData>
{
    public static string prefix = "resource_";

    // Ad networks: the first letter of the order ('a' AdMob, 's' Supersonic) is asked first.
    public static Resource_String intersitialsOrder = new Resource_String("intersitialsOrder", "as");
    public static Resource_Bool obnetecInterstitials = new Resource_Bool("obnetecInterstitials", false);
    public static Resource_Bool fallbackToInd = new Resource_Bool("fallbackToInd", false);
    public static Resource_Bool videoAccessChecking = new Resource_Bool("videoAccessChecking", true);

    // Continue menu notifications
    public static Resource_Float ourInsterestitialProbability = new Resource_Float("ourInsterestitialProbability", 0.2f);
    public static Resource_Float ourInsterestitialProbabilityForAllUsers = new Resource_Float("ourInsterestitialProbabilityForAllUsers", 0.1f);
    public static Resource_Float probabilityInapRecomendation = new Resource_Float("probabilityInapRecomendation", 0.2f);

    // More games button
    public static Resource_Int moreGamesButtonMinSession = new Resource_Int("moreGamesButtonMinSession", 2);
    public static Resource_Float moreGamesButtonProbability = new Resource_Float("moreGamesButtonProbability", 0.5f);

    // Makes the resources above exist before the first instance wakes.
    static ResourcesData()
    {
    }

    protected void InitializeStuff()
    {
        Resource_Bool.LoadAll();
        Resource_Int.LoadAll();
        Resource_String.LoadAll();
        Resource_Float.LoadAll();
    }
}
