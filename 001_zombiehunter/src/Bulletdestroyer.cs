/*
 * Destroys any object tagged Bullet that enters this trigger.
 */
using UnityEngine;

namespace zombiehunter
{
	public class Bulletdestroyer : MonoBehaviour {
		
		void OnTriggerEnter(Collider coll)
		{
			if(coll.gameObject.tag == "Bullet")
			Destroy(coll.gameObject);
		}
	}
}
