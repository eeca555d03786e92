/*
 * Drives the pistol each frame. Update refreshes the ammo text, starts a reload when the magazine
 * runs low, and, while GunFire is set and the aim delay has passed, fires at a fixed cooldown.
 * Each shot spawns a pushed bullet object and plays effects. Damage comes from a separate raycast
 * from LayPos, which takes one life from a Zombie it hits. GunFire and AimiingTime are set by
 * other components; Update only reads GunFire and counts AimiingTime down.
 */
using UnityEngine;

namespace zombiehunter
{
    public class PistolManager : MonoBehaviour
    {
        public int clip;
        public int MaxClip;

        public int BulcapPower;

        public GameObject Bullet;

        public float power = 3000;
        public float fire_cool = 0.1f;
        public float Reload_cool = 1.3f;

        public float tim = 0.5f;


        public GameObject fireHall;

        public GameObject Pistol_top;
        public TextMesh ClipText;
        public TextMesh MaxClipText;

        public bool GunFire;

        public bool Reloding;

        public GameObject RelodingSound;

        public GameObject Bleed;

        public bool Muzon;

        public Zombie ZB;

        public GameObject LayPos;

        public float AimiingTime = 0.5f;


        // Use this for initialization
        void Start()
        {
            clip = 15;
            MaxClip = 999;

        }

        void GunFires()
        {

            // Shots are gated by fire_cool. When it is spent, one round fires and the cooldown is
            // set to 0.2 s. Otherwise this call only counts it down, so the next shot lands on a
            // later frame.
            if (fire_cool <= 0)
            {
                clip--;
                fire_cool = 0.2f;
                Muzon = true;
                GameObject Bul = (GameObject)Instantiate(Bullet, fireHall.transform.position, fireHall.transform.rotation);
                Bul.rigidbody.AddForce(fireHall.transform.forward * power);
                Pistol_top.animation.Play("PistolShot");

                audio.Play();


                Debug.DrawRay(fireHall.transform.position, fireHall.transform.forward * 50, Color.red);

                RaycastHit Hit;
                // The hit test starts at LayPos, not at the muzzle, and reaches 50 units. Only
                // objects tagged Zombie take damage; the bullet object itself applies none here.
                if (Physics.Raycast(LayPos.transform.position, LayPos.transform.forward, out Hit, 50))
                {
                    if (Hit.collider.gameObject.tag == "Zombie")
                    {
                        ZB = Hit.collider.gameObject.GetComponent<Zombie>();
                        ZB.ZombieLife -= 1;

                        Instantiate(Bleed, Hit.point, transform.rotation);


                    }//if
                }//if

            }//if
            else
            {
                fire_cool -=  Time.deltaTime;
            }


        }//void GunFires()

        // Update is called once per frame
        void Update()
        {
            if (GunFire == false)
            {

                Destroy(GameObject.Find("MuzPreFab(Clone)"));
            }

            Muzon = false;

            if (Reloding == false)
            {

                ClipText.text = string.Format("{0:N0} /", clip);
            }

            // && binds tighter than ||. A reload starts either at 10 or fewer rounds while not
            // aiming, or when the magazine is empty. The clip is refilled to 15 at once and
            // MaxClip is not reduced. Reloding then blocks firing until Reload_cool runs out.
            if (clip <= 10 && GunFire == false || clip <= 0)
            {
                clip = 15;

                RelodingSound.audio.Play();

                Reloding = true;

            }

            MaxClipText.text = string.Format("{0:N0}", MaxClip);



            if (clip > 0 && Reloding == false)
            {
                if (GunFire == true)
                {
                    // AimiingTime only counts down while GunFire is set, so each new aim waits
                    // about 0.5 s before its first shot.
                    AimiingTime -=  Time.deltaTime;

                    if (AimiingTime <= 0)
                    {

                        GunFires();
                    }
                }

            }
            else if (Reloding == true)
            {


                if (Reload_cool <= 0)
                {
                    // After the first reload the cooldown becomes 2 s, instead of the initial 1.3
                    // s.
                    Reload_cool = 2;
                    clip = 15;
                    Reloding = false;
                }
                else
                {
                    Reload_cool -= Time.deltaTime;
                }


            }




        }//void Update()
    }//public class PistolManager : MonoBehaviour
}//namespace zombiehunter
