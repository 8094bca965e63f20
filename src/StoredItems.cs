/*
 * Holds parallel inspector arrays: one flag per item and the GameObject for that item.
 */
using UnityEngine;

public class StoredItems : MonoBehaviour {

	public bool[] items;
	public GameObject[] theitem;
}
