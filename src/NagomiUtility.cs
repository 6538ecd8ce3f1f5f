using UnityEngine;

public static class NagomiUtility {

	public static bool isGamebObjectActive( GameObject obj ){
		return obj != null && obj.activeInHierarchy;
	}
}
