/*
 * Shows a cash figure or a set amount on the attached TextMesh, between prefix, an inline icon
 * quad and afix. SCORES texts redraw when the main-menu dispatcher fires with a matching id. Other
 * texts redraw only through UpdateSelf.
 */
using UnityEngine;


[ExecuteInEditMode]
public class CashText : MonoBehaviour {

	public ItemAmountType type;
	public string prefix;
	public string afix;
	public int amount = 0;
	private string icon = "<quad material=1 size=110 x=0.0 y=0.75 width=0.25 height=0.25 />";
	private int id = 113;
	
	TextMesh text {
		get { return GetComponent<TextMesh>(); }	
	}
	
	void Awake() {
		if(type == ItemAmountType.SCORES) {
			EventDispatcherMainMenu.Update += UpdateText;
		}
		UpdateSelf();
	}
	
	void OnDestroy() {
		// The event is static and outlives this text, so a destroyed text leaves it.
		EventDispatcherMainMenu.Update -= UpdateText;
	}
	
	public void UpdateSelf() {
		UpdateText(id);
	}
	
	void UpdateText(int _id) {
		// Dispatched ids other than this text's own are ignored. UpdateSelf passes its own id, so
		// that call always redraws.
		if(_id==id) {
			if(type == ItemAmountType.SCORES) {
				text.text = prefix + " " + Score.cash.ToString() + " " + icon + afix;
			} else {
				text.text = prefix + " " + amount.ToString() + " " + icon + afix;
			}
		}
	}

	void Update() {
		// Outside play mode, the text redraws every frame so inspector edits show at once.
		if(!Application.isPlaying) {
			UpdateText(id);
		}
	}
}
