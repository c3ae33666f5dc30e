/*
 * Types its TextMesh text in character by character when its screen is shown, in steps paced by
 * speed. A second TextMesh laid over the first shows only the revealed part, while the first also
 * trails two characters from randomCharSet during typing. Setting previous chains prints, so
 * typing waits until that print has finished.
 */
using UnityEngine;

public class TextPrint : MenuObjectListener
{
    public string StartText;
    string text;
    
    TextMesh TextObject;
    TextMesh SecondTextObject;
    
    public TextPrint previous;
    
    public int progress = 0;
    public int progressSmall = 0;
    public int textLength = 0;
    
    public float speed = 4;
    public float time;
    public float timeDelay = 1;
    
    public bool finished = false;

    string randomCharSet = "DRIFT";
    protected bool waitForReset = false;
    int loop = 0;

    void Awake()
    {
        GetIdFromCamera();
        EventDispatcherMainMenu.Show += Show;
        EventDispatcherMainMenu.Hide += Hide;

        TextObject = this.GetComponent<TextMesh>();
        // The authored text is captured here, before Start clears both meshes.
        StartText = TextObject.text;
        textLength = StartText.Length;

        GameObject _gObj = new GameObject();
        _gObj.AddComponent<TextMesh>();

        SecondTextObject = _gObj.GetComponent<TextMesh>();

        SecondTextObject.transform.parent = transform;
        Stuff.TransformUtilities.SetParentAndResetTransform(SecondTextObject.gameObject, this.gameObject, true);
        SecondTextObject.gameObject.layer = 18;

        // Copying font, size, material, anchor and alignment makes the two meshes overlap exactly.
        SecondTextObject.font = TextObject.font;
        SecondTextObject.color = TextObject.color;
        SecondTextObject.fontSize = TextObject.fontSize;
        SecondTextObject.renderer.material = TextObject.renderer.material;
        SecondTextObject.anchor = TextObject.anchor;
        SecondTextObject.alignment = TextObject.alignment;

        
    }

    void Start()
    {
        text = "";
        progress = 0;
        TextObject.text = text;
        SecondTextObject.text = text;
    }

    /// <summary>
    /// This function is used to set some text
    /// </summary>
    public void SetText(string s)
    {
        StartText = s;
        textLength = s.Length;

        text = "";
        progress = 0;
        if(TextObject)
        {
            TextObject.text = text;
        }

        if(SecondTextObject)
        {
            SecondTextObject.text = text;
        }
    }

    /// <summary>
    /// This function resets text
    /// </summary>
    public virtual void Reset()
    {
        text = "";
        progress = 0;
        finished = false;
        TextObject.text = text;
        SecondTextObject.text = text;
    }

    public override void OnShow() { Reset(); }

    void Iter()
    {
        loop = (loop+1) % randomCharSet.Length; 

        // Every character except the last adds two trailing random characters to the main mesh
        // only: with text "AB" and loop at 0, the first step shows "ARI" on the main mesh and "A"
        // on the second.
        if (progress < (textLength - 1))
        {
            text = text.Insert(text.Length, ""+StartText[progress]);
            text = text.Insert(text.Length, ""+randomCharSet[loop]);

            loop = (loop+1) % randomCharSet.Length; 
            text = text.Insert(text.Length, ""+randomCharSet[loop]);
            
            TextObject.text = text; 
            
            text = text.Remove(text.Length - 1);
            text = text.Remove(text.Length - 1);
            SecondTextObject.text = text;

            progress++;
        }
        else
        {
            text = text.Insert(text.Length, "" + StartText[progress]);
            TextObject.text = text;
            SecondTextObject.text = text;

            progress++;
        }
    }

    void UpdateIter()
    {
        while (time > 0)
        {
            if (previous && !previous.finished)
                return;
            
            if (progress < textLength)
            {
                Iter();
            }
            else if (progress == textLength)
            {
                // One extra step after the last character publishes the plain text and sets
                // finished; a zero-length text finishes here at once.
                TextObject.text = text;
                progress++;
                finished = true;
            }

            // Each step costs 0.04 / (speed / 4) seconds. At speed 4 that is 0.04, so the roughly
            // 0.02 seconds collected in Update buys one character.
            time -= 0.04f / (speed / 4);
        }
    }

    void Update()
    {
        // Only a timeDelay above 1 delays; meanwhile it shows an underscore and counts down to 1.
        if (timeDelay > 1)
        {
            timeDelay -= Time.deltaTime;
            TextObject.text = "_";
        }   
        else 
        {
            if (time < 0.02f)
                time += Time.deltaTime;
            else
            {
                UpdateIter();
                // Leftover time is discarded, also when previous made UpdateIter return early.
                time = 0;
            }
        }
    }
}
