using UnityEngine;

/// <summary>
/// Replaces the shown text with a target one character per frame, left to right.
/// </summary>
public class TextSwap : MenuObjectListener
{
	public TextMesh textMesh;
	public string target;
	
	public int progress = 0;
	public bool finished = true;
	private char[] current;
    int hole;

	void Awake()
    {
        GetIdFromCamera();
        EventDispatcherMainMenu.Show += Show;
        EventDispatcherMainMenu.Hide += Hide;
        // Starts hidden until the owning menu is shown.
        Hide(id);

        textMesh = GetComponent<TextMesh>();
    }
	
	/// <summary>
	/// Restarts the swap; padding is worked out on the next Update.
	/// </summary>
	public void Swap(string _target)
	{
		target = _target;
		finished = false;
		progress = 0;
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}

    public override void OnShow()
    {
    }
	
	void Iter()
	{
		current[progress] = target[progress];
		textMesh.text = new string(current);
		++progress;
		
		// Finishing relies on the padded target length.
		if (progress == target.Length)
		{
			finished = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!finished)
		{
			if (progress == 0)
			{
				// Pads the shorter of target and current text with spaces so both have equal
				// length before swapping.
				hole = target.Length - textMesh.text.Length;
			
				while(hole<0)
				{
					target = target.Insert(target.Length," ");
					hole+=1;
				}
			
				while(hole>0)
				{
                    textMesh.text = textMesh.text.Insert(textMesh.text.Length, " ");
					hole-=1;
				}
				
				current = textMesh.text.ToCharArray();
			}
			
			// An empty target over an empty text has nothing to swap.
			if (target.Length == 0)
				finished = true;
			else
				Iter();
		}		
	}
}
