/*
 * Links a "Sheet" object whose ButtonDoor pageNum is below 50 to the button named "1Sheet" plus
 * that number; pageNum 7 gives "1Sheet7". The button gets its number, icon and tooltip.
 * DoInventoryAdd puts an unplaced button (posi 100 or more) after the manager's last slot.
 */
using UnityEngine;

public class InventoryAdder : MonoBehaviour {
	
	public InventoryManager man;
	
	public InventoryButton button;
	
	public string tooltipText;
	
	private void Awake () {

		if(transform.name == "Sheet" && GetComponent<ButtonDoor>().pageNum < 50){
			button = GameObject.Find ("1Sheet" + GetComponent<ButtonDoor>().pageNum).GetComponent<InventoryButton>();
			button.typeNum = GetComponent<ButtonDoor>().pageNum;
			button.GetComponent<GUITexture>().texture = GetComponent<ButtonDoor>().icon;
			button.defTexture = GetComponent<ButtonDoor>().icon;
			button.hoverTexture = GetComponent<ButtonDoor>().icon;
			button.tooltipText = tooltipText;
		}
	}
	
	
	private void DoInventoryAdd () {
		if(button.posi >= 100)
		button.posi = man.CheckLength() + 1;
	}
	
}
