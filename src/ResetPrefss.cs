using UnityEngine;

/// <summary>
/// Menu button whose touch handler does nothing.
/// </summary>
public class ResetPrefss : MenuButton
{
   
 
    // Use this for initialization
    void Start()
    {
		
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
    public override void OnTouch()
    {
		
    }
}
