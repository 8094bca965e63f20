/*
 * Runs one GUITexture inventory button. posi is its slot. Values of 90 or more keep it hidden, and
 * 1000 marks it absent. Lower values register it in man.pages[posi]. posi is loaded from
 * PlayerPrefs under the object's name and is written back on each SaveGame OnSaved event. Hover
 * swaps texture, colour and the shared tooltip text. A click or the Interact key starts the method
 * named by typeID with typeNum.
 */
using UnityEngine;
using System.Collections;


public class InventoryButton : MonoBehaviour {

	public int posi;
	
	private Vector3 bigSize = new Vector3(0.01f,0.02f,0f);
	
	public string typeID;
	public int typeNum;
	
	public string tooltipText;
	
	public GUIText[] tooltip;
	
	public Texture defTexture;
	
	public Texture hoverTexture;
	
	public Color hoverColor;
	
	private Color defColor;

	private bool isOver;
	
	private InventoryButton[] others;
	
	public InventoryManager man;
	
	private Rect defRect;
	
	private Rect defRect2;
	private Rect defRect3;
	
	public Flashlight flashlight;
	
	public vp_FPSPlayer shooter;
	
	public InterAction action;
	
	public StoredPages storedPages;
	
	public StoredLogs storedLogs;
	
	public static int derp = -1;
	
	public bool freezePosi;
	
	public Inventory inventory;
	
	public Camera weaponCamera;
	
	public GameObject pamp;
	
	private GUITexture myGUI;
	
	private float timer;
	
	
	private void Awake () {
		myGUI = GetComponent<GUITexture>();
		GetComponent<AudioSource>().volume = 0.15f;
		GetComponent<AudioSource>().ignoreListenerPause = true;
		defTexture = myGUI.texture;
		hoverTexture = defTexture;
		defColor = myGUI.color;
		defRect = myGUI.pixelInset;
		// The rect is divided by 2.125 to get a base size. defRect2 scales it back by 2.125 and
		// defRect3 by 1.25. For example, a width of 85 gives 40 as the base and 50 for defRect3.
		defRect = new Rect(defRect.x/2.125f,defRect.y/2.125f,defRect.width/2.125f,defRect.height/2.125f);
		defRect2 = new Rect(defRect.x*2.125f,defRect.y*2.125f,defRect.width*2.125f,defRect.height*2.125f);
		defRect3 = new Rect(defRect.x*1.25f,defRect.y*1.25f,defRect.width*1.25f,defRect.height*1.25f);
		tooltip = transform.parent.GetComponentsInChildren<GUIText>();
		others = transform.parent.GetComponentsInChildren<InventoryButton>();
		// With a save but no key for this button, it starts absent. On a new game, 1000 is also
		// stored under its name.
		if(PlayerPrefs.GetInt ("HasSaved") == 1){
			if(PlayerPrefs.HasKey(transform.name)){
				posi = PlayerPrefs.GetInt(transform.name);
				// When the pamphlet is already held (posi below 101), the world copy is untagged,
				// hidden, its collider disabled and its text cleared.
				if(transform.name == "7Pamphlet" && posi < 101){
					pamp.transform.tag = "Untagged";
					pamp.GetComponent<Collider>().enabled = false;
					pamp.GetComponent<Renderer>().enabled = false;
					pamp.GetComponentInChildren<TextMesh>().text = string.Empty;
				}
			} else {
				posi = 1000;
			}
		} else {
			posi = 1000;
			PlayerPrefs.SetInt(transform.name,1000);
		}
	}
	
	
	private void Start () {
		if(SaveGame.saveG)
			SaveGame.saveG.OnSaved += new SaveGame.SaveAction(SaveThis);
	}
	
	
	private void SaveThis () {
		PlayerPrefs.SetInt(transform.name,posi);	
	}
	
	
	private void Update () {
		timer -= 1 * Time.deltaTime;
		// In bug mode, Shift+B moves this button to the next slot in the shared counter derp, up
		// to 53.
		if(InterAction.isBug && Input.GetKey (KeyCode.LeftShift) && Input.GetKeyDown (KeyCode.B) && derp < 53){
			derp ++;
			posi = derp;	
		}
		if(action.hasSheet || action.hasPamp){
			myGUI.enabled = false;
			return;	
		} else if(!inventory.show){
			// On closing the inventory, hover state is cleared once and the texture is hidden.
			if(myGUI.enabled){
				OnMouseExit();
				myGUI.enabled = false;
			}
			return;	
		}
		if(weaponCamera && weaponCamera.enabled){
			gameObject.layer = 31;
		} else {
			gameObject.layer = 0;
		}
		if(posi >= 90)
			myGUI.enabled = false;
		else{
			myGUI.enabled = true;
			man.pages[posi] = this;
		}
		// The Interact key counts only while hovered, and at most once per 0.01 seconds of
		// Time.time.
		if(isOver && cInput.GetKeyDown ("Interact") && !action.hasPamp && !action.hasSheet && timer < Time.time){
			OnMouseDown();
			timer = Time.time + 0.01f;
		}
		// Above 900 pixels the full inset is used, from 720 to 900 the 1.25-times inset, and below
		// that the base.
		if(Screen.height > 900){
			myGUI.pixelInset = defRect2;
		} else if(Screen.height >= 720){
			myGUI.pixelInset = defRect3;
		} else {
			myGUI.pixelInset = defRect;
		}
	}

	
	private void OnMouseEnter () {
		for (int i = 0; i < others.Length; i++) {
			// Other buttons are told to exit, so only one is highlighted and owns the tooltip.
			if(others[i] != this){
				others[i].SendMessage("OnMouseExit",SendMessageOptions.DontRequireReceiver);
			}
		}
		GetComponent<AudioSource>().Play();
		OnMouseOver();
	}
	
	
	private void OnMouseOver () {
		isOver = true;
		myGUI.texture = hoverTexture;
		myGUI.color = hoverColor;
		for (int i = 0; i < tooltip.Length; i++) {
		tooltip[i].text = tooltipText;	
		}
	}
	
	
	private void OnMouseExit () {
		isOver = false;
		myGUI.color = defColor;
		myGUI.texture = defTexture;
		for (int i = 0; i < tooltip.Length; i++) {
		tooltip[i].text = string.Empty;	
		}
	}
	
	
	private void OnMouseDown () {
		if(typeID.Length > 0)
		StartCoroutine(typeID,typeNum);	
	}
	
	
	private void DeleteButton () {
		// Each later button moves up one slot to close the gap. Deleting slot 2 from slots 0 to 4
		// makes 3 and 4 become 2 and 3.
		if(man.pos == posi)
			man.pos = -1;
		for (int i = 0; i < others.Length; i++) {
			if(others[i].posi > posi){
				others[i].posi --;	
			}
			others[i].SendMessage("OnMouseExit",SendMessageOptions.DontRequireReceiver);
		}
		posi = 1000;
	}
	
	
	private void Sheet (int ind) {
		action.Sheet (storedPages.pageObj[ind]);
	}
	
	
	private void Pamphlet () {
		action.Pamphlet();
	}
	
	
	private void Flashlight () {
		flashlight.FlashlightTurnOnOff();
	}
	
	
	private IEnumerator Gun (int ind) {
		// The inventory closes and firing halts for 0.2 seconds before the weapon is equipped 0.1
		// seconds later.
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		inventory.show = false;
		shooter.haltFire = 0.2f;
		yield return new WaitForSeconds(0.1f);
		shooter.SetWeapon(ind);
		if(shooter.dontFire){
			shooter.TurnOnGun(false);
		}
	}
	
	
	private void Audiolog (int ind) {
		shooter.haltFire = 0.2f;
		storedLogs.CheckandPlay(ind);
		// The inventory hides 0.1 seconds after the log starts.
		Invoke ("Hide",0.1f);
	}
	
	private void Hide () {
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		inventory.show = false;
	}
	
}
