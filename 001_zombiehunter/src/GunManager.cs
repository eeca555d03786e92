using UnityEngine;

namespace zombiehunter
{
	public class GunManager : MonoBehaviour {
		public GameObject Rifle;
		public GameObject Pistol;
		public GunState GS;
		public PlayManager PM;
		// Use this for initialization
		void Start () {
			GS=GunState.Pistol;
		}
		
		// Update is called once per frame
		void Update () {
			// Re-applied every frame, so GS alone decides which weapon is active. Any other state
			// leaves both as they are.
			if(GS==GunState.Pistol){
				Rifle.SetActive (false);
				Pistol.SetActive (true);
			}
			else if(GS==GunState.Rifle){
				Rifle.SetActive (true);
				Pistol.SetActive (false);
			}
	    }
	}
}
