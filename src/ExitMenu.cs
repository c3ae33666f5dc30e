/*
 * Each enable shows one of two exit layouts per the more-games setting and hides the other.
 */
using UnityEngine;

public class ExitMenu : MonoBehaviour {
	
	public GameObject with_moregames;
	public GameObject without_moregames;


	void OnEnable () {
		bool with_more = GameSettings.SHOW_MOREGAMES_ON_EXIT;
		with_moregames.SetActive(with_more);
		without_moregames.SetActive(!with_more);
	}
}
