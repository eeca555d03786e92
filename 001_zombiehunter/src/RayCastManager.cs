/*
 * Casts a ray forward from raycast_start each frame and reacts to what it hits. A zombie turns the
 * crosshair red and starts aiming the held weapon, which lets PistolManager or RifleManager fire.
 * Anything else, or nothing, turns it green and stops aiming after about a second. The same hit
 * also collects pickups by tag: it switches to or refills the rifle, or restores HP through
 * PlayManager's static field. GunManager.GS decides which weapon's flags are touched.
 */
using UnityEngine;

namespace zombiehunter
{
    public class RayCastManager : MonoBehaviour {

        public GunManager GM;
        public PistolManager PM;
        public RifleManager RM;

        public GameObject Rifle;
        public GameObject Pistol;


        public float range;

        public GameObject crossline;

        public GameObject getEnergy;
        public GameObject getBullet;

        /// <summary>
        /// Seconds of not seeing a zombie before aiming stops. It is reset to 1 whenever a zombie
        /// is in view or aiming is dropped.
        /// </summary>
        public float EdleTime;
        public bool Edle;

        public Transform raycast_start;


        // Use this for initialization
        void Start()
        {
            EdleTime = 1;

            Edle = true;

        }

        // Update is called once per frame
        void Update()
        {

            Debug.DrawRay(transform.position, transform.forward * range, Color.red);

            RaycastHit Hit;


            // Nothing in range counts as off zombies, so the idle countdown runs then as well.
            bool seen = Physics.Raycast(raycast_start.position, transform.forward, out Hit, range);
            {
                // Aiming starts only on the frame GunFire turns from false to true. So AimiingTime
                // is reset to 0.5 once per aim, not on every frame the zombie stays in view.
                if (seen && Hit.collider.gameObject.tag == "Zombie")
                {

                    EdleTime = 1f;

                    crossline.renderer.material.mainTexture = Resources.Load<Texture>("image/crossline/crossline_red");

                    if (GM.GS == GunState.Pistol && PM.GunFire == false)
                    {

                        PM.GunFire = true;

                        Edle = false;

                        PM.AimiingTime = 0.5f;

                        Pistol.animation.Play("PistolAim");


                    }
					else if (GM.GS == GunState.Rifle && RM.GunFire == false)
                    {

                        RM.GunFire = true;

                        Edle = false;

                        RM.AimiingTime = 0.5f;

                        Rifle.animation.Play("Aiming");

                    }

                    
                }//if
                else if (!seen || Hit.collider.gameObject.tag != "Zombie" && Hit.collider.gameObject.tag != "Bullet")
                {

                    // This runs when the ray missed, or hit something that is neither a zombie nor
                    // a bullet. !seen is tested first, so Hit is never read after a miss. A bullet
                    // in the line of sight matches neither branch, so it pauses the idle
                    // countdown.
                    crossline.renderer.material.mainTexture = Resources.Load<Texture>("image/crossline/crossline_green");

                    // Example: looking away at 60 fps counts EdleTime from 1 down to 0 over about
                    // 60 frames. The next frame then drops GunFire and cross-fades to the standing
                    // pose.
                    if (EdleTime <= 0)
                    {

                        if (GM.GS == GunState.Pistol && PM.GunFire == true)
                        {

                            PM.GunFire = false;

                            Pistol.animation.CrossFade("PistolStanding");

                            EdleTime = 1f;

                        }
						else if (GM.GS == GunState.Rifle && RM.GunFire == true)
                        {

                            RM.GunFire = false;

                            Rifle.animation.CrossFade("Standing");

                            EdleTime = 1f;

                        }


                    }
                    else
                    {
                        EdleTime -= Time.deltaTime;

                    }






                }





                

                // Pickups are checked on every ray hit, separately from the aim logic, so looking
                // at one collects it.
                if (seen && Hit.collider.gameObject.tag == "M4A1")
                {
                    // Picking up a rifle while holding the pistol switches weapons with a full
                    // 30-round magazine. Either way the reserve gains 60, capped at 999. Example:
                    // 980 + 60 = 1040 becomes 999.
                    if (GM.GS == GunState.Pistol)
                    {
                        GM.GS = GunState.Rifle;
                        RM.clip = 30;
                        RM.MaxClip += 60;

                        if (RM.MaxClip > 999)
                        {
                            RM.MaxClip = 999;
                        }
                    }
					else if (GM.GS == GunState.Rifle)
                    {
                        RM.MaxClip += 60;

                        if (RM.MaxClip > 999)
                        {
                            RM.MaxClip = 999;
                        }
                    }
                    Destroy(Hit.collider.gameObject);

                }
                else if (seen && Hit.collider.gameObject.tag == "BulletBox")
                {
					// Ammo boxes are collected only while the rifle is held; with the pistol they
					// stay in place.
					if (GM.GS == GunState.Rifle)
                    {
                        RM.MaxClip += 60;

                        if (RM.MaxClip > 999)
                        {
                            RM.MaxClip = 999;
                        }

                        Instantiate(getBullet, Hit.collider.gameObject.transform.position, getBullet.transform.rotation);

                        Destroy(Hit.collider.gameObject);
                    }
                }
                else if (seen && Hit.collider.gameObject.tag == "MedicBox")
                {
                    // Medic boxes add 15 HP, capped at 100, so 90 becomes 100 rather than 105.
                    PlayManager.HP += 15;

                    if (PlayManager.HP > 100)
                    {
                        PlayManager.HP = 100;
                    }
                    Instantiate(getEnergy, Hit.collider.gameObject.transform.position, getEnergy.transform.rotation);

                    Destroy(Hit.collider.gameObject);
                }



            }
        }//void Update()
    }//public class RayCastManager : MonoBehaviour
}//namespace zombiehunter
