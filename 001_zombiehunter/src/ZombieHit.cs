using UnityEngine;

namespace zombiehunter
{
	public class ZombieHit : MonoBehaviour {

		/// <summary>
		/// Only holds hit textures; this class has no behaviour of its own.
		/// </summary>
		public Texture[] Hit;
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
		
		}
	}
}
