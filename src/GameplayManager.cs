using UnityEngine;

public class GameplayManager : SingletonBehaviour<GameplayManager>
{
    public bool gameplayOn;

    // The game starts here: one more session.
    void Awake()
    {
        GameSettings.CountSession();
    }

    public void TurnOffGameplay()
    {
        gameplayOn = false;
    }

    /// <summary>
    /// The interstitial at a gameplay's end: the network that the config's order names first is
    /// asked, and it falls back to the other one itself.
    /// </summary>
    public void EndGameplayInterestitialStuff()
    {
        if (ResourcesData.intersitialsOrder.value.ToCharArray()[0] == 's')
        {
            SupersonicController.Instance.ShowAd();
        }
        else
        {
            AdMobController.Instance.ShowAd();
        }
    }
}
