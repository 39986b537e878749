/*
 * Switches the player into or out of climb mode on each physics step in which it overlaps this
 * zone.
 */
using UnityEngine;

public class ClimbZone : MonoBehaviour
{
	void OnTriggerStay(Collider other) 
	{
		if (other.gameObject == TicTacManager.getInstance().gameObject) {

			Bounds zone = this.collider.bounds;
			Bounds player = other.bounds;

			// Shrinks the player box to zero width about its centre (extents.x 0.5 means size 1,
			// reduced by 1 to 0), so the centre's x and the full height and depth must fit.
			player.Expand( new Vector3(-2.0f * player.extents.x, 0, 0));

			if (zone.Contains(player.max) && zone.Contains(player.min)) {
                TicTacManager.getInstance().enterClimbZone(gameObject);
			} else {
                TicTacManager.getInstance().exitClimbZone(gameObject);
			}

		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = new Color(0, 1, 0, 0.5F);
		Gizmos.DrawCube(this.collider.bounds.center, this.collider.bounds.size);
	}
}
