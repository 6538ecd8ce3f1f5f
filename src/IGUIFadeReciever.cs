/*
 * An event-system callback that GUIFader sends to its receiver through ExecuteEvents when a fade
 * ends.
 */
using UnityEngine.EventSystems;

public interface IGUIFadeReciever : IEventSystemHandler {
	void OnFadeEnded();
}
