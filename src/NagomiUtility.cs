/*
 * Returns false for a null or destroyed object, and otherwise whether the object and all its
 * parents are active.
 */
using UnityEngine;

public static class NagomiUtility {

	public static bool isGameObjectActive( GameObject obj ){
		return obj != null && obj.activeInHierarchy;
	}
}
