/*
 * Plays an ammunition pickup sprite on a billboard facing the Player, showing the next Ammunitions
 * texture each time NowAnimTime passes AnimSpeed.
 */
using UnityEngine;

namespace zombiehunter
{
	public class Particle : MonoBehaviour {
		public Texture[] Ammunitions;
		public float AnimSpeed;
		public float NowAnimTime;
		public int AnimCount;
		public GameObject Player;
		public GameObject Rot;
		
		void Start () {
			AnimCount=0;
			AnimSpeed=0.01f;
			Player=GameObject.Find("Player");
		}
		void Ammu(){
			renderer.material.mainTexture=Ammunitions[AnimCount];
			AnimCount++;
			// Rot is destroyed after 40 textures, so Ammunitions needs at least 40 entries.
			if(AnimCount>=40){
				AnimCount=0;
				Destroy(Rot);			
			}
		}
		void Update () {
			Rot.transform.rotation=Quaternion.Slerp(Rot.transform.rotation,Quaternion.LookRotation(Player.transform.position-Rot.transform.position),1000f*Time.deltaTime);
			
			if(NowAnimTime>=AnimSpeed){
				Ammu();
				NowAnimTime=0;
			}else{
				NowAnimTime+=Time.deltaTime;
			}
	
		}
	}
}
