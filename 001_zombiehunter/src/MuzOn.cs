/*
 * Each frame, spawns a Muz object at PistolBulletHall whenever the manager of the gun chosen by
 * GM.GS reports Muzon.
 */
using UnityEngine;

namespace zombiehunter
{
	public class MuzOn : MonoBehaviour {
		public GunManager GM;
		public PistolManager PM;
		public RifleManager RM;
		public GameObject Muz;
		public GameObject fireHall;
		// Use this for initialization
		void Start () {
			fireHall=GameObject.Find("PistolBulletHall");
		}
		// Update is called once per frame
		void Update () {
			if(GM.GS==GunState.Pistol){
				if(PM.Muzon){
					Instantiate(Muz,fireHall.transform.position,fireHall.transform.rotation);
				}
			}else{
				// Every GunState other than Pistol is checked through the rifle manager.
				if(RM.Muzon){
					Instantiate(Muz,fireHall.transform.position,fireHall.transform.rotation);
				}
			}
		}
	}
}
