/*
 * Menu button that, on touch, calls the Next or Previous callback matching its type; if that
 * callback is unset, nothing happens.
 */
using System;
using UnityEngine;


public class NextPreviousChooser : MenuButton
{
	public NextPreviousChooserType type;
	public Action Next;
	public Action Previous;

	public override void OnTouch ()
	{	
		if(type == NextPreviousChooserType.NEXT && Next != null)
			Next();
	
		
		if(type == NextPreviousChooserType.PREVIOUS && Previous!=null)
			Previous();
	
	}
	
	
}
