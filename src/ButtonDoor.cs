using UnityEngine;

/// <summary>
/// Links a button or prop to the objects it works on. It holds data only: InterAction's
/// handlers, the terminal, Life and InventoryAdder read these fields. door and door2 are the
/// linked objects (a paper, a water jet, a stove top, a text, a robot's eye ...), pageNum the
/// log page a sheet unlocks (50 = none), numSodas the sodas left in a vending button (or a room
/// state for the sensory room's buttons), isLocked/newColor a vending button's special colour,
/// otherClip a second sound, lockPos where the player is held at a terminal, icon a page's
/// inventory icon.
/// </summary>
public class ButtonDoor : MonoBehaviour {

	public GameObject door;
	public GameObject door2;
	public int pageNum = 50;
	public int numSodas;
	public bool isLocked;
	public Color newColor;
	public AudioClip otherClip;
	public Transform lockPos;
	public Texture icon;
}
