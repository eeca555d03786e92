/*
 * Plays a bleeding sprite on a billboard: Rot turns each frame to face the object named Player,
 * and each time NowAnimTime passes AnimSpeed the next bleedingZombie texture is shown.
 */
using UnityEngine;

namespace zombiehunter
{
	public class Bleeding : MonoBehaviour {
		public Texture[] bleedingZombie;
		public float AnimSpeed;
		public float NowAnimTime;
		public int AnimCount;
		public GameObject Player;
		public GameObject Rot;
		
	// Use this for initialization
		void Start () {
			AnimCount=0;
			AnimSpeed=0.01f;
			Player=GameObject.Find("Player");
		}
		void Bleed(){
			renderer.material.mainTexture=bleedingZombie[AnimCount];
			AnimCount++;
			// Rot is destroyed after 50 textures, so bleedingZombie needs at least 50 entries.
			if(AnimCount>=50){
				AnimCount=0;
				Destroy(Rot);
				
			}
			
		}
		
		// Update is called once per frame
		void Update () {
			Rot.transform.rotation=Quaternion.Slerp(Rot.transform.rotation,Quaternion.LookRotation(Player.transform.position-Rot.transform.position),1000f*Time.deltaTime);
			
			if(NowAnimTime>=AnimSpeed){
				Bleed();
				NowAnimTime=0;
			}else{
				NowAnimTime+=Time.deltaTime;
			}
		}
	}
}
