/*
 * Recentres the camera through the manager when the player enters, stays in or leaves this
 * trigger; each case has its own flag, and entering is on by default.
 */
using UnityEngine;

public class CameraResetTrigger : Trigger {

	public bool m_enter = true;
	public bool m_stay;
	public bool m_exit;

	void Start()
	{
		setupTrigger();

		if( m_enter )
		{
			registerForMessage( MessageType.triggerEnter, delegate() 
			{ 	
				TicTacManager.getInstance().centerCamera();
			} );
		}
	
		if( m_stay )
		{
			registerForMessage( MessageType.triggerStay, delegate() 
			{ 
                TicTacManager.getInstance().centerCamera();
			});
		}

		if( m_exit )
		{
			registerForMessage( MessageType.triggerExit, delegate()
			{ 
				TicTacManager.getInstance().centerCamera();
			} );
		}
	}

}
