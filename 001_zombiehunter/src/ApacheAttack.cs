/*
 * While FireOn is set, each frame finds an object tagged Zombie, turns FireHall toward it and
 * fires rate-limited bullets. When no zombie is left it clears FireOn and plays the idle clip
 * once. The anim flag plays the rescue clip once and then resets itself.
 */
using UnityEngine;

namespace zombiehunter
{
	public class ApacheAttack : MonoBehaviour {
		public GameObject FireHall;
		public GameObject Bullet; 
		public GameObject Target;
		public GameObject FireAudio;
		
		public bool anim;
		
		public bool FireOn;
		public float fire_cool;
		
		public bool anim2;
		
		void GunFires() {
		// fire_cool drops by frame time and each shot resets it to 0.1 s, which caps fire at about
		// ten bullets per second.
		if (fire_cool <= 0) {
		fire_cool = .1f;
		GameObject Fire =Instantiate(Bullet, FireHall.transform.position, FireHall.transform.rotation) as GameObject;	
		Fire.rigidbody.AddForce(FireHall.transform.forward*2000f);
		FireAudio.audio.Play ();
		} else {
			fire_cool -= Time.deltaTime;
		}
	} 
	
		
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
			if(anim){
				transform.animation.Play("Ending_Rescue");
				anim=false;
			}
			
			if(FireOn)
			{
			// This is an assignment, not a comparison: Target takes the result of the search, and
			// the branch runs only when a tagged object was found.
			if(Target=GameObject.FindGameObjectWithTag("Zombie"))
			{
			FireHall.transform.rotation=Quaternion.Slerp(FireHall.transform.rotation,Quaternion.LookRotation(Target.transform.position-FireHall.transform.position),10*Time.deltaTime);
			GunFires();
			}
			else
			{
			FireOn=false;
			anim2 = true;
			}
			
			}
			if(anim2 && FireOn == false) {
			transform.animation.Play("Edle");
			anim2 = false;
			}
		}
	}
}
