/*
 * On each enable, shows an old-scores notice instead of the two score panels when old scores
 * exist. The notice appears for at most the first six enables, and every enable adds to the stored
 * count.
 */
using UnityEngine;

public class OldNewScoresSwitcher : MonoBehaviour
{
	public GameObject OldScoresInfo;
	public GameObject Scores0;
	public GameObject Scores1;
	
	void OnEnable()
	{
		bool check = OldLeaderboards.haveOldScores ;
		
		int number_of_show = PlayerPrefs.GetInt("oldnewscoreshowed", 0);
		PlayerPrefs.SetInt("oldnewscoreshowed", number_of_show+1);
		
		if(number_of_show > 5) check = false;
		
		if(check)
		{
			OldScoresInfo.SetActive(true);
			Scores0.SetActive(false);
			Scores1.SetActive(false);
		}
		else
		{
			OldScoresInfo.SetActive(false);
			Scores0.SetActive(true);
			Scores1.SetActive(true);
		}
	}
}
