/*
 * Lets the settings panel's Animator report the end of its Closing state: on leaving that state it
 * finds the panel's AppSettingsManager, caching it, and calls OnClosed to deactivate the panel.
 */
using UnityEngine;

public class AppSettingsScreenStateMachineBehaviour : StateMachineBehaviour
{
	private static readonly string ANIM_CLOSING = "Closing";
	private AppSettingsManager appSettingsManager;
	
	private AppSettingsManager GetAppSettingsManager( Animator animator )
	{
		if( appSettingsManager == null )
		{
			appSettingsManager = animator.gameObject.GetComponent<AppSettingsManager>();
		}

		return appSettingsManager;
	}

	override public void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
	{
		if( stateInfo.IsName( ANIM_CLOSING ) )
		{
			GetAppSettingsManager( animator ).OnClosed();
		}
	}
}
