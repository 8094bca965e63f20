/*
 * Runs the player's inventory window and the achievement checks for collected logs and pages.
 * Update opens or closes the window from the Inventory key or joystick button. Update refuses
 * while a sheet or pamphlet is open, time is scaled, the player is in dontHit, or the arcade is
 * active. Cursor lock follows show. The three window functions draw SelectionGrids of logs, items
 * and pages. A selection starts log playback, equips a weapon, toggles the flashlight, or opens a
 * page. The UnLock coroutine then hides the window after a short wait; busy stops a second UnLock
 * from starting meanwhile.
 */
using UnityEngine;
using System.Collections;

public class Inventory : MonoBehaviour {

	private StoredLogs storedLogs;
	
	private StoredItems storedItems;
	
	private StoredPages storedPages;
	
	public GUISkin windowSkin;
	
	private string windowText;
	
	public bool show = true;
	
	public Rect windowRect = new Rect (20, 20, 120, 50);
	
	public Rect windowRect2 = new Rect (20, 20, 120, 50);
	
	public Rect windowRect3 = new Rect (20, 20, 120, 50);
	
	public int selGridInt;
	
	public int selGridInt2;
	
	public int selGridInt3;
	
	public Texture[] aTexture;
	
	public Texture theTexture;
	
	public Texture[] aTexture2;
	
	public Texture[] theTexture2;
	
	public Texture[] aTexture3;
	
	public Texture[] theTexture3;
	
	public Rect logRect = new Rect (30, 60, 340, 340);
	
	public Rect logRect2 = new Rect (30, 60, 340, 340);
	
	public Rect logRect3 = new Rect (30, 60, 340, 340);
	
	public int itemsPerRow = 6;
	
	public int itemsPerRow2 = 6;
	
	public int itemsPerRow3 = 6;
	
	public int num;
	
	public int num3;
	
	private Life playerLife;
	
	private vp_FPSPlayer shooter;
	
	private Arcade arcade;
	
	private AudioReverbZone rev;
	
	public Flashlight flashlight;
	
	private SaveGame save;
	
	private InterAction action;

	private bool setPage;

	private bool setLog;

	private void Awake () {
		action = GetComponent<InterAction>();
		show = false;
		// -1 means nothing selected; SelectionGrid returns the index of a clicked cell.
		selGridInt = -1;
		selGridInt2 = -1;
		selGridInt3 = -1;
		storedLogs = GetComponent<StoredLogs>();
		storedItems = GetComponent<StoredItems>();
		storedPages = GetComponent<StoredPages>();
		playerLife = GameObject.Find ("_Player").GetComponent<Life>();
		rev = Camera.main.GetComponent<AudioReverbZone>();
		shooter = playerLife.transform.root.GetComponentInChildren<vp_FPSPlayer>();
		windowRect2 = windowRect;
		windowRect3 = windowRect;
		arcade = GetComponent<Arcade>();
		// FakeUpdate first runs after 2 seconds and then repeats every 2 seconds.
		InvokeRepeating("FakeUpdate",2,2);
	}
	
	
	private void Update () {
		if ( (cInput.GetKeyDown ("Inventory") || Input.GetKeyDown (KeyCode.Joystick5Button6)) && !action.hasSheet && !action.hasPamp && Time.timeScale == 1 && !playerLife.dontHit && !arcade.isPlaying && !arcade.wantsToPlay) {
			ToggleShow ();
			// Returning here stops the close check below from seeing the same Inventory key press
			// and closing the window in the same frame.
			return;
		}
		// Entering dontHit forces the window shut and locks the cursor again.
		if(playerLife.dontHit && show){
			show = false;
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		if ((Input.GetKeyDown (KeyCode.Escape) || cInput.GetKeyDown ("Inventory") || cInput.GetKeyDown ("Pause")) && show && Time.timeScale == 1 && !action.hasSheet && !action.hasPamp) {
			show = false;
		}
		if(show && !ControllerCheck.isController){
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}
	
	
	public IEnumerator ToggleShow2 () {
		yield return new WaitForSeconds(0.1f);
		ToggleShow();	
	}
	
	
	public void ToggleShow () {
		if(arcade.isPlaying){
			show = false;
			return;
		}
		shooter.fireGuage = 0;
		// Runs only on closing, since show has not flipped yet. The shooter state resets unless
		// the reverb zone is on or the weapon is crouching.
		if (show && !rev.enabled && !shooter.CurrentWeapon.StateEnabled ("Crouch")) {
			shooter.ResetState ();
		}
		if(show) shooter.SetState ("Zoom",false);
		System.GC.Collect ();
		show = !show;
		if(show && !ControllerCheck.isController){
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		} else {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
	}
	
	
	private void FakeUpdate () {
		num = 0;
		for (int i = 0; i < storedLogs.logz.Length; i++) {
			if(storedLogs.logz[i]){
				num ++;
			}
		}
		// num > 0 keeps an empty log list from counting as complete. setLog makes the award happen
		// once per session.
		if(num > 0 && num == storedLogs.logz.Length && !setLog){
			SteamManager.SetCheevo("cheev_log");
			setLog = true;
		}
		num3 = 0;
		for (int i = 0; i < storedPages.pages.Length; i++) {
			if(storedPages.pages[i]){
				num3 ++;
			}
		}
		if(num3 == storedPages.pages.Length && !setPage){
			SteamManager.SetCheevo("cheev_page");
			setPage = 	true;
		}
	}
	
	
	public void CheckPages () {
		float count = 0;
		for (int i = 0; i < storedPages.pages.Length; i++) {
			if(storedPages.pages[i]){
				count ++;
			}
		}
		// No flag is kept, so each call with all pages collected sets the achievement again.
		if(count == storedPages.pages.Length){
			SteamManager.SetCheevo("cheev_page");
		}
	}
	
	
	public void CheckLogs () {
		float count = 0;
		for (int i = 0; i < storedLogs.logz.Length; i++) {
			if(storedLogs.logz[i]){
				count ++;
			}
		}
		if(count > 0 && count == storedLogs.logz.Length){
			SteamManager.SetCheevo("cheev_log");
		}
	}


	private void DoInventory (int windowID) {
		// aTexture must be at least as long as logz. Uncollected slots get null, so their cells
		// draw empty.
		for (int i = 0; i < storedLogs.logz.Length; i++) {
			if(storedLogs.logz[i]){
				aTexture[i] = theTexture;
			} else {
				aTexture[i] = null;
			}
		}
		selGridInt = GUI.SelectionGrid (logRect2, selGridInt, aTexture, itemsPerRow, GUIStyle.none);
		// A click on an uncollected cell is ignored. After a valid pick the selection goes back to
		// -1 so the next click registers.
		if (selGridInt != -1 && storedLogs.logz[selGridInt]) {
			storedLogs.CheckandPlay(selGridInt);
			selGridInt = -1;
			if(!show || Cursor.lockState != CursorLockMode.Locked){
				if(!busy)
					StartCoroutine("UnLock",false);
			}
		}
	}
	
	private void DoInventory2 (int windowID) {
		for (int i = 0; i < storedItems.items.Length; i++) {
			if(storedItems.items[i]){
				aTexture2[i] = theTexture2[i];
			} else {
				aTexture2[i] = null;
			}
		}
		selGridInt2 = GUI.SelectionGrid (logRect, selGridInt2, aTexture2, itemsPerRow2, GUIStyle.none);
		if (selGridInt2 != -1 && storedItems.items[selGridInt2]) {
			// Cell 4 does nothing and cell 3 toggles the flashlight. Cells 0 to 2 equip weapon
			// index+1 through DoTheGun, so cell 0 equips weapon 1.
			if(selGridInt2 == 4){
				selGridInt2 = -1;
				return;	
			}
			if(selGridInt2 == 3){
				selGridInt2 = -1;
				flashlight.FlashlightTurnOnOff();
				StartCoroutine("UnLock",false);
			} else {
				if(selGridInt2 <= 2) DoTheGun(selGridInt2);
				selGridInt2 = -1;
				if(!show || Cursor.lockState != CursorLockMode.Locked){
					if(!busy)
						StartCoroutine("UnLock",false);
				}
			}
		}
	}
	private void DoTheGun (int gun){
	
		shooter.SetWeapon (gun +1);
		if(shooter.dontFire){
			shooter.TurnOnGun(false);
		}
	}
	
	private void DoInventory3 (int windowID) {
		for (int i = 0; i < storedPages.pages.Length; i++) {
			if(storedPages.pages[i]){
				aTexture3[i] = theTexture3[i];
			} else {
				aTexture3[i] = null;
			}
		}
		selGridInt3 = GUI.SelectionGrid (logRect3, selGridInt3, aTexture3, itemsPerRow3, GUIStyle.none);
		// selGridInt3 is not cleared here; UnLock reads it to choose pageObj and only then resets
		// it.
		if (selGridInt3 != -1 && selGridInt3 < storedPages.pages.Length && storedPages.pages[selGridInt3]) {
			if(!show || Cursor.lockState != CursorLockMode.Locked){
					if(!busy)
				StartCoroutine("UnLock",true);
			}
		}
	}
	
	
	private bool busy;
	private IEnumerator UnLock (bool openPage) {
		// busy stays set during the 0.01-second wait. With openPage true, the selected page opens
		// through InterAction.Sheet after the window hides.
		busy = true;
		yield return new WaitForSeconds(0.01f);
		show = false;
		Cursor.lockState = CursorLockMode.Locked;
		busy = false;
		if(openPage)
			GetComponent<InterAction>().Sheet(storedPages.pageObj[selGridInt3]);
		selGridInt3 = -1;
	}
	
}
