using UnityEngine;

/// <summary>
/// Store pack button showing a price split into two text parts.
/// </summary>
public class Pack : MenuButton
{
    public TextMesh priceSmall; // Small part
	public TextMesh priceBig; // Large part

    public TextMesh _text_val1;
    public TextMesh currency;

    // Bundle content
    public int _val1; // Amount of cash
    public int price; // Price
    public ItemInStoreType type;

    public void setItem()
    {
        // Price is kept in hundredths: 1299 shows as "12" and "99"; the small part is not
        // zero-padded, so 1205 shows "5".
        priceSmall.text = (price % 100).ToString(); 
        priceBig.text = (price / 100).ToString(); 
		_text_val1.text = _val1.ToString();
    }

	// Use this for initialization
	void Start ()
	{
		setItem();
	}
	
	void BuyCash()
	{
	}
    public override void OnTouch()
    {
		
	}
	 	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
