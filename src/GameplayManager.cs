using UnityEngine;

public class GameplayManager : SingletonBehaviour<GameplayManager>
{
    public bool gameplayOn;

    public void TurnOffGameplay()
    {
        gameplayOn = false;
    }

    /// <summary>
    /// The interstitial at a gameplay's end: the network that the config's order names first is
    /// asked, and it falls back to the other one itself. Paid users see none.
    /// </summary>
    public void EndGameplayInterestitialStuff()
    {
        if (GameSettings.IS_PAID_USER)
        {
            return;
        }

        if (ResourcesData.intersitialsOrder.value.ToCharArray()[0] == 's')
        {
            SingletonBehaviour<SupersonicController>.Instance.ShowAd();
        }
        else
        {
            SingletonBehaviour<AdMobController>.Instance.ShowAd();
        }
    }
}
