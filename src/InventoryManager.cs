/*
 * Drives controller navigation over the inventory buttons among this object's children. Each frame
 * Update moves every button with posi below 90 to the slot position Start built for that posi, and
 * refreshes the counter texts. While the inventory shows, it turns two stick axes into a selection
 * index pos, where -1 means nothing is selected. Selection is shown by sending OnMouseEnter to the
 * chosen button and OnMouseExit to the rest.
 */
using UnityEngine;

public class InventoryManager : MonoBehaviour {
	public InventoryButton[] pages;
	Vector3[] pagePos;
	InventoryButton[] current;
	public string joyString;
	public string joyString2;
	bool busy;
	bool busy2;
	public int pos = -1;
	public int state;
	public InterAction action;
	public GUITexture background;
	public Inventory inventory;
	public Camera weaponCamera;
	public GUIText[] pageLogCounter;
	
	void Awake(){
		pos = -1;
		pages = GetComponentsInChildren<InventoryButton>();
		current = new InventoryButton[pages.Length];
		for(int i = 0; i < pages.Length; i++){
			current[i] = pages[i];
		}
	}
	
	void Start(){
		pagePos = new Vector3[pages.Length];

		
		// Ten slots per row: inc restarts at each multiple of 10, so column c gets x = 0.37 +
		// 0.03c. For example, index 13 gets x 0.46 on the second row at y 0.59375. Rows step down
		// by 0.0625, and indexes from 60 on keep y 0.
		float inc = 0.34f;
		if(state == 0){
			for(int i = 0; i < pagePos.Length; i++){
				if(i % 10 == 0){
					inc = 0.34f;
				}
				inc += 0.03f;
				pagePos[i].x = inc;
				if(i < 10){
					pagePos[i].y = 0.65625f;
				} else if(i < 20 && i >= 10){
					pagePos[i].y = 0.59375f;
				} else if(i < 30 && i >= 20){
					pagePos[i].y = 0.53125f;
				} else if(i < 40 && i >= 30){
					pagePos[i].y = 0.46875f;
				} else if(i < 50 && i >= 40){
					pagePos[i].y = 0.40625f;
				} else if(i < 60 && i >= 50){
					pagePos[i].y = 0.34375f;
				}
				pagePos[i].z = 1000;
			}
		}
	}
	
	void Update(){
		if(weaponCamera.enabled){
			background.gameObject.layer = 31;
		} else {
			background.gameObject.layer = 0;
		}
		CheckPos();
		CheckCount();
		if(inventory.show == true && !action.hasSheet && !action.hasPamp){
			// With a controller and nothing selected, the first button is selected as soon as it
			// has a slot.
			if(pos == -1 && ControllerCheck.isController == true && pages[0].posi < 90){
				pos = 0;
				pages[0].SendMessage("OnMouseEnter");
			}
			background.enabled = true;
			// CheckLength returns the count minus one, so stick input is read only when at least
			// two buttons have slots.
			if(CheckLength() > 0){
				DoController();
			}
		}
		if(inventory.show == false){
			background.enabled = false;
			if(pos != -1){
				ClearAll();
			}
		}
	}
	
	void CheckCount(){
		if(inventory.show){
			for(int i = 0; i < pageLogCounter.Length; i++){
				pageLogCounter[i].text = "Audiologs: " + inventory.num.ToString() + "/14" + "\n" + "Pages: " + inventory.num3.ToString() + "/30";
			}
		} else {
			for(int i = 0; i < pageLogCounter.Length; i++){
				pageLogCounter[i].text = string.Empty;
			}
		}
	}
	
	void DoController(){
		if(cInput.GetAxisRaw(joyString) != 0)
		{
			// busy latches one step per push, and only an axis reading of exactly 0 releases it;
			// readings within 0.09 of zero neither move nor release.
			if(!busy && cInput.GetAxisRaw(joyString) < -.09f)
			{
				if(pos == -1){
					pos = 0;
					pages[0].SendMessage("OnMouseEnter");
					busy = true;
					// The first push only selects index 0, and returning skips the rest of this
					// frame, including the second axis.
					return;
				}				
				
				MoveDown(1);
				
				busy = true;
			}
			else if(!busy && cInput.GetAxisRaw(joyString) > .09f)
			{
				if(pos == -1){
					pos = 0;
					pages[0].SendMessage("OnMouseEnter");
					busy = true;
					return;
				}	
				
				MoveUp(1);
				
				busy = true;
			}
		}
		
		if(cInput.GetAxisRaw(joyString) == 0)
		{
			busy = false;
		}
		
		if(cInput.GetAxisRaw(joyString2) != 0)
		{
			if(!busy2 && cInput.GetAxisRaw(joyString2) < -.09f)
			{
				if(pos == -1){
					pos = 0;
					pages[0].SendMessage("OnMouseEnter");
					busy2 = true;
					return;
				}				
				
				MoveDown(10);
				
				busy2 = true;
			}
			else if(!busy2 && cInput.GetAxisRaw(joyString2) > .09f)
			{
				if(pos == -1){
					pos = 0;
					pages[0].SendMessage("OnMouseEnter");
					busy2 = true;
					return;
				}	
				
				MoveUp(10);
				
				busy2 = true;
			}
		}
		
		if(cInput.GetAxisRaw(joyString2) == 0)
		{
			busy2 = false;
		}
	}
	
	void ClearAll(){
		for(int i = 0; i < pages.Length; i++){
			pages[i].SendMessage("OnMouseExit");
		}
		pos = -1;
	}
	
	void MoveUp(int incr){
		// A step that would pass the last index is dropped rather than clamped: with last index 24
		// and pos 17, MoveUp(10) leaves pos at 17.
		if(pos + incr > CheckLength()){
			incr = 0;
		}
		pos += incr;
		pos = Mathf.Clamp(pos, 0, CheckLength());
		for(int i = 0; i < pages.Length; i++){
			if(pages[i] != pages[pos]){
				pages[i].SendMessage("OnMouseExit");
			}
		}
		
		if(pos >= 0){
			pages[pos].SendMessage("OnMouseEnter");
		}
	}

	void MoveDown(int incr){
		// Same rule downward: from pos 5, MoveDown(10) leaves pos at 5.
		if(pos - incr < 0){
			incr = 0;
		}
		pos -= incr;
		pos = Mathf.Clamp(pos, 0, CheckLength());
		for(int i = 0; i < pages.Length; i++){
			if(pages[i] != pages[pos]){
				pages[i].SendMessage("OnMouseExit");
			}
		}
		
		if(pos >= 0){
			pages[pos].SendMessage("OnMouseEnter");
		}
	}
	
	public int CheckLength(){
		int lastIndex = -1;
		// Counts buttons with posi below 90 and returns that count minus one, or -1 when there are
		// none.
		for(int i = 0; i < current.Length; i++){
			if(current[i].posi < 90){
				lastIndex += 1;
			}
		}
		return lastIndex;
	}
	
	void CheckPos() {
		for(int i = 0; i < pages.Length; i++){
			if(pages[i].posi < 90){
				pages[i].transform.position = pagePos[pages[i].posi];
			}
		}
	}
}
