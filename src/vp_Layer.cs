/*
 * Puts a GameObject on a layer, and all its children too when recursive is set.
 */
using UnityEngine;

public static class vp_Layer
{
	public static void Set(GameObject obj, int layer, bool recursive)
	{
		obj.layer = layer;
		if (recursive)
		{
			foreach (Transform child in obj.transform)
			{
				Set(child.gameObject, layer, true);
			}
		}
	}
}
