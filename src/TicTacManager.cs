/*
 * Player component holding the camera, the current climb zone and the IDs of picked fragments.
 * Awake registers the instance that getInstance returns, so getInstance gives null until Awake
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class TicTacManager : MonoBehaviour
{
	public GameObject m_camera;
	public GameObject m_climbZone;

	private HashSet<int> m_emitterFragments = new HashSet<int>();

	private static TicTacManager ms_instance;

	public static TicTacManager getInstance()
	{
		return ms_instance;
	}

	void Awake()
	{
		ms_instance = this;
	}

	public void centerCamera()
	{
		m_camera.transform.position = new Vector3(transform.position.x, transform.position.y, m_camera.transform.position.z);
	}

	public void enterClimbZone(GameObject zone)
	{
		m_climbZone = zone;
	}

	public void exitClimbZone(GameObject zone)
	{
		// A zone only clears itself, so leaving an older zone after entering a newer one keeps the
		// newer.
		if (m_climbZone == zone) {
			m_climbZone = null;
		}
	}

	public void pickUpEmitterFragment(int ID)
	{
		m_emitterFragments.Add(ID);
	}

	public bool hasPickedUpEmitterFragment(int ID)
	{
		return m_emitterFragments.Contains(ID);
	}
}
