/*
 * Holds, as static fields, the ids that the billing, analytics, ad and score services are set up
 * with; the enums give the game its own names for leaderboards and achievements, and the
 * dictionaries turn those names into each service's id.
 */
using System.Collections.Generic;

/// <summary>
/// The plug-ins' ids. The values are placeholders, to be replaced by the ids of the game's own
/// accounts.
/// </summary>
public class PluginsConfiguration
{
    public enum Leaderboards
    {
        /// <summary>
        /// A season with this value has no leaderboard and OldLeaderboards skips it; none has no
        /// entry in either leaderboard dictionary, so indexing them with it throws
        /// KeyNotFoundException.
        /// </summary>
        none,
        season1,
        season2,
        season3
    }

    public enum Achievements
    {
        NewCar,
        Truck
    }

    public static bool isForAmazon = false;

    public static string googlePublicKey = "YOUR_GOOGLE_PUBLIC_KEY";
    public static string flurryAndroidId = "YOUR_FLURRY_ANDROID_ID";

    public static string adMobAndroidInterstitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    public static string adMobIOSInterstitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
    public static string adMobAndroidOBNETECInterstitialId = "YOUR_ADMOB_ANDROID_OBNETEC_INTERSTITIAL_ID";
    public static string adMobIOSAINDInterstitialId = "YOUR_ADMOB_IOS_AIND_INTERSTITIAL_ID";

    public static string SupersonicAndroidAppID = "YOUR_SUPERSONIC_ANDROID_APP_ID";
    public static string SupersonicOBNETECAndroidAppId = "YOUR_SUPERSONIC_OBNETEC_ANDROID_APP_ID";

    /// <summary>
    /// Keyed by enum value; the Google and Game Center tables list the same three seasons, so a new
    /// Leaderboards value needs an entry in both.
    /// </summary>
    public static Dictionary<Leaderboards, string> googleLeaderboards = new Dictionary<Leaderboards, string>
    {
        { Leaderboards.season1, "YOUR_GOOGLE_LEADERBOARD_SEASON1" },
        { Leaderboards.season2, "YOUR_GOOGLE_LEADERBOARD_SEASON2" },
        { Leaderboards.season3, "YOUR_GOOGLE_LEADERBOARD_SEASON3" }
    };

    public static Dictionary<Leaderboards, string> gameCenterLeaderboards = new Dictionary<Leaderboards, string>
    {
        { Leaderboards.season1, "YOUR_GAMECENTER_LEADERBOARD_SEASON1" },
        { Leaderboards.season2, "YOUR_GAMECENTER_LEADERBOARD_SEASON2" },
        { Leaderboards.season3, "YOUR_GAMECENTER_LEADERBOARD_SEASON3" }
    };

    public static Dictionary<Achievements, string> googleAchievements = new Dictionary<Achievements, string>
    {
        { Achievements.NewCar, "YOUR_GOOGLE_ACHIEVEMENT_NEW_CAR" },
        { Achievements.Truck, "YOUR_GOOGLE_ACHIEVEMENT_TRUCK" }
    };
}
