using UnityEngine;

namespace zombiehunter
{
	public class BulletBox : MonoBehaviour {
		public bool Dest;
		public GameObject Box;
		// Use this for initialization
		void Start () {
			Dest=false;
		}
		
		// Update is called once per frame
		void Update () {
			// Setting Dest from outside removes Box on the next Update.
			if(Dest){
				Destroy(Box);
			}
		}
	}
}
