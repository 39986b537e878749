/*
 * Trigger component keeping one multicast handler per message type, called only when the colliding
 * object is the TicTacManager instance's object.
 */
using UnityEngine;

public enum MessageType { triggerEnter, triggerStay, triggerExit }

public class Trigger : MonoBehaviour
{
	private System.Action[] m_handlers = new System.Action[3];

	public void setupTrigger()
	{
		collider.isTrigger = true;
	}

	public void registerForMessage(MessageType type, System.Action handler)
	{
		// += chains handlers, so registering the same one twice calls it twice; the enum value
		// indexes the array.
		m_handlers[(int)type] += handler;
	}

	void OnTriggerEnter(Collider other) { sendMessage(MessageType.triggerEnter, other); }
	void OnTriggerStay(Collider other) { sendMessage(MessageType.triggerStay, other); }
	void OnTriggerExit(Collider other) { sendMessage(MessageType.triggerExit, other); }

	private void sendMessage(MessageType type, Collider other)
	{
		if (other.gameObject == TicTacManager.getInstance().gameObject) {
			m_handlers[(int)type]?.Invoke();
		}
	}
}
