/*
 * Loads old leaderboard totals and fills one text per season plus a grand total; when there are
 * none, it hides a button instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class OldScoreMenu : MonoBehaviour {

	public List<TextMesh> seasonsTextMeshes;
	
	public GameObject ToHideButton;
	
	public TextMesh totalScore;
	// Use this for initialization
	void Start () 
	{
		OldLeaderboards.Inicialize();
		
		if(!OldLeaderboards.haveOldScores)
		{
			ToHideButton.SetActive(false);
			return;
		}
		
		// The gap between the first two texts is reused for every text, laying them out evenly; at
		// least two texts are needed.
		Vector3 delta = seasonsTextMeshes[1].transform.localPosition - seasonsTextMeshes[0].transform.localPosition;
		Vector3 current = seasonsTextMeshes[0].transform.localPosition;
		
		int index = 0;
		
		foreach(TextMesh seasonText in seasonsTextMeshes)
		{
			// Season totals are read by position, so the list must have no more entries than
			// TotalScoresForSeasons.
			seasonText.text =  OldLeaderboards.TotalScoresForSeasons[index].ToString();
			seasonText.transform.localPosition = current;
			current += delta;
			index++;
		}
		
		totalScore.text = OldLeaderboards.TotalScore.ToString();

	}
	
}
