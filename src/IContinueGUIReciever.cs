/*
 * An event-system callback for a full gauge; MainManager restarts on true and ends otherwise.
 */
using UnityEngine.EventSystems;

public interface IContinueGUIReciever : IEventSystemHandler {
	void OnCircleFullGauge( bool restart );
}
