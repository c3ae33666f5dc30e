/*
 * Registers this object's menu button as the back button while enabled and clears it on disable.
 */
using UnityEngine;

public class RegistrAsABackButton : MonoBehaviour
{
	void OnEnable()
	{
		InputKeysManager.backButton = GetComponent<MenuButton>();
	}
	
	void OnDisable()
	{
		InputKeysManager.backButton = null;
	}
}
