/*
 * Plays a death sprite on a billboard turned toward the Player, showing the next deathZombie
 * texture each time NowAnimTime passes AnimSpeed.
 */
using UnityEngine;

namespace zombiehunter
{
	public class DeathZombie : MonoBehaviour {
		
		public Texture[] deathZombie;
		public float AnimSpeed;
		public float NowAnimTime;
		public int AnimCount;
		public GameObject Rot;
		
		public GameObject Player;
		
		// Use this for initialization
		void Start () {
			Player=GameObject.Find("Player");
			// Starting at 30 passes the AnimSpeed check on the first Update, so the first frame
			// shows at once.
			NowAnimTime=30;
			AnimCount=0;
			AnimSpeed=0.01f;
		}
		void DownZombie(){
			renderer.material.mainTexture=deathZombie[AnimCount];
			AnimCount++;
			// AnimCount is not reset here, so deathZombie needs at least 35 entries.
			if(AnimCount>=35){
				Destroy(Rot);
			}
		}
		// Update is called once per frame
		void Update () {
			Rot.transform.rotation=Quaternion.Slerp(Rot.transform.rotation,Quaternion.LookRotation(Player.transform.position-Rot.transform.position),1000f*Time.deltaTime);
			
			if(NowAnimTime>=AnimSpeed){
				DownZombie();
				NowAnimTime=0;
			}else{
				NowAnimTime+=Time.deltaTime;
			}
		}
	}
}
