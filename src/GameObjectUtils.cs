/*
 * Filters the MonoBehaviours that FindObjectsOfType returns down to those that are a T.
 */
using System.Linq;
using UnityEngine;

public static class GameObjectUtils {

	// ロード済みシーンのアクティブなBehaviourから、インターフェースを実装しているものを集める
	public static T[] FindObjectsOfInterface<T>() where T : class {
		return Object.FindObjectsOfType<MonoBehaviour>().OfType<T>().ToArray();
	}
}
