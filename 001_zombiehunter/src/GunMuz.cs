/*
 * Plays a muzzle-flash sprite. Each frame it snaps to the object named PistolBulletHall, turns Rot
 * toward the Player, and steps through Muzs once AnimSpeed has passed.
 */
using UnityEngine;

namespace zombiehunter
{
	public class GunMuz : MonoBehaviour {
		public Texture[] Muzs;
		public float AnimSpeed;
		public float NowAnimTime;
		public int AnimCount;
		public int rand;
		public GameObject Player;
		public GameObject Rot;
		public GameObject FirePos;
		
		// Use this for initialization
		void Start () {
			FirePos=GameObject.Find("PistolBulletHall");
			AnimCount=0;
			// At 0.001 s the timer passes on about every second frame, so the flash advances one
			// texture per two frames.
			AnimSpeed=0.001f;
			Player=GameObject.Find("Player");
		}
		void Muz(){
			renderer.material.mainTexture=Muzs[AnimCount];
			AnimCount++;
			// After five textures Rot is destroyed, so the flash lasts roughly ten frames.
			if(AnimCount>=5){
				AnimCount=0;
				Destroy(Rot);			
			}
		}
		void Update () {
			this.transform.position=FirePos.transform.position;
			
			Rot.transform.rotation=Quaternion.Slerp(Rot.transform.rotation,Quaternion.LookRotation(Player.transform.position-Rot.transform.position),1000f*Time.deltaTime);
				
			if(NowAnimTime>=AnimSpeed){
				Muz();
				NowAnimTime=0;
			}else{
				NowAnimTime+=Time.deltaTime;
			}
		}
	}
}
