/*
 * Fragments register in a static table keyed by ID, so other code can show or hide them by ID. On
 * contact with the player, a fragment reports the pickup, plays its optional sound and hides
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Collectible : MonoBehaviour
{
    public int m_ID;

    public GameObject m_pickupSound;

    private static Dictionary<int, GameObject> ms_collectibles = new Dictionary<int, GameObject>();
    
    public static void setActive(int ID, bool active)
    {
        if (ms_collectibles.ContainsKey(ID))
        {
            ms_collectibles[ID].SetActive(active);
        }
    }

	void Start()
	{
        // Dictionary.Add throws on a duplicate ID. Already collected fragments still register, so
        // setActive can reach them.
        ms_collectibles.Add(m_ID, gameObject);

        if (TicTacManager.getInstance().hasPickedUpEmitterFragment(m_ID))
        {
            gameObject.SetActive(false);
        }
	}
	
	void OnTriggerEnter(Collider other) 
	{	
		if (other.gameObject == TicTacManager.getInstance().gameObject) {
            TicTacManager.getInstance().pickUpEmitterFragment(m_ID);

            if (m_pickupSound != null)
            {
                SoundManager.getInstance().createSound(m_pickupSound, gameObject.transform.position, null);
            }

            gameObject.SetActive(false);
		}
	}
    
    void OnDestroy()
    {
        // Drops the entry, so setActive ignores this ID afterwards.
        ms_collectibles.Remove(m_ID);
    }
}
