/*
 * An event-system callback for the end button; MainManager quits the application when it is
 * called.
 */
using UnityEngine.EventSystems;

public interface IEndDialogGUIReciever : IEventSystemHandler {
	void OnEndButtonClick();
}
