/*
 * Drives the rifle like PistolManager, but fires in three-round bursts and reloads from the
 * MaxClip reserve. Each frame Update refreshes the HUD and starts a reload when the magazine is
 * low while not aiming, or empty. It switches GunManager back to the pistol when both magazine and
 * reserve are empty. Otherwise it fires through GunFires once AimiingTime has run out while
 * GunFire is set. Each round that the LayPos raycast lands on a Zombie takes three life.
 */
using UnityEngine;

namespace zombiehunter
{
    public class RifleManager : MonoBehaviour
    {

        public int clip;
        public int MaxClip;


        public int power = 300;
        public float fire_cool = 0.2f;
        public float Reload_cool = 2f;

        public GameObject Bullet;

        public float tim = 0.5f;


        public GameObject fireHall;


        public GunManager GM;
        public GameObject RelodingSound;

        public bool GunFire;

        public int TempClip;

        public bool Reloding;
        public TextMesh ClipText;
        public TextMesh MaxClipText;

        public GameObject Bleed;

        public bool Muzon;

        public Zombie ZB;

        public GameObject LayPos;

        public float AimiingTime = 0.5f;

        /// <summary>
        /// Rounds left in the current burst; TripleCool is the pause between bursts.
        /// </summary>
        public int TripleShot = 3;
        public float TripleCool = 0.2f;


        // Use this for initialization
        void Start()
        {

            clip = 30;
            MaxClip = 60;

        }

        void GunFires()
        {

            if (fire_cool <= 0)
            {

                // A burst fires three rounds 0.02 s apart and plays the sound only on its first
                // round. At zero, TripleCool runs down from 0.2 s before TripleShot is refilled to
                // 3.
                if (TripleShot > 0)
                {
                    if (TripleShot == 3)
                    {

                        audio.Play();
                    }


                    clip--;
                    fire_cool = 0.02f;
                    Muzon = true;
                    GameObject Bul = (GameObject)Instantiate(Bullet, fireHall.transform.position, fireHall.transform.rotation);
                    Bul.rigidbody.AddForce(fireHall.transform.forward * power);

                    TripleShot -= 1;



                    RaycastHit Hit;
                    if (Physics.Raycast(LayPos.transform.position, LayPos.transform.forward, out Hit, 50))
                    {
                        if (Hit.collider.gameObject.tag == "Zombie")
                        {

                            Instantiate(Bleed, Hit.point, transform.rotation);


                            ZB = Hit.collider.gameObject.GetComponent<Zombie>();
                            ZB.ZombieLife -= 3;
                        }//if
                    }//if


                }
                else if (TripleShot <= 0)
                {

                    if (TripleCool > 0)
                    {

                        TripleCool -= Time.deltaTime;

                    }

                    else if (TripleCool <= 0)
                    {
                        TripleCool = 0.2f;
                        TripleShot = 3;
                    }

                }


            }//if
            else
            {
                fire_cool -= Time.deltaTime;
            }


        }//void GunFires()

        // Update is called once per frame
        void Update()
        {

            Muzon = false;

            if (Reloding == false)
            {

                ClipText.text = string.Format("{0:N0} /", clip);
            }

            // && binds tighter than ||. A reload starts at 15 or fewer rounds while not aiming
            // with reserve left, or whenever the magazine is empty, even with no reserve.
            if (clip <= 15 && MaxClip > 0 && GunFire == false || clip == 0)
            {

                // The reserve is saved before it is reduced, because the magazine refill below is
                // decided from the earlier value.
                TempClip = MaxClip;

                if (clip == 0)
                {

                    // With an empty magazine, 30 rounds come out of a reserve larger than 30.
                    // Otherwise the reserve becomes 0. Example: 60 becomes 30, and 20 becomes 0.
                    if (MaxClip > 30)
                    {
                        MaxClip -= 30;

                    }
                    else if (MaxClip + clip > 30)
                    {
                        MaxClip = clip + MaxClip - 30;

                    }
                    else
                    {
                        MaxClip = 0;
                    }
                }
                else
                {

                    // Example: clip 10 with MaxClip 60 gives 60 − 20 = 40. Clip 10 with MaxClip 25
                    // gives 10 + 25 − 30 = 5. Clip 12 with MaxClip 10 gives 0.
                    if (MaxClip > 30)
                    {
                        MaxClip -= 30 - clip;

                    }
                    else if (MaxClip + clip > 30)
                    {
                        MaxClip = clip + MaxClip - 30;

                    }
                    else
                    {
                        MaxClip = 0;
                    }

                }



                // Example: TempClip 60 gives a clip of 30. Clip 12 with TempClip 10 gives 22. Clip
                // 10 with TempClip 25 gives 30.
                if (TempClip >= 30)
                {

                    clip = 30;

                }
                else if (TempClip < 30 && clip + TempClip < 30)
                {
                    clip += TempClip;
                }
                else
                {
                    clip = 30;

                }

                Reloding = true;
                RelodingSound.audio.Play();
            }

            // With nothing left to load, GunManager is switched back to the pistol.
            if (clip <= 0 && MaxClip <= 0)
            {

                GM.GS = GunState.Pistol;
            }


            MaxClipText.text = string.Format("{0:N0}", MaxClip);



            if (clip > 0 && Reloding == false)
            {
                if (GunFire == true && Reloding == false)
                {
                    AimiingTime -= Time.deltaTime;

                    if (AimiingTime <= 0)
                    {

                        GunFires();
                    }
                }

            }
            else if (Reloding == true)
            {


                // The magazine was already filled when the reload began, so this only waits out
                // Reload_cool before firing resumes.
                if (Reload_cool <= 0)
                {
                    Reload_cool = 2;

                    Reloding = false;
                }
                else
                {
                    Reload_cool -=  Time.deltaTime;
              
                }


            }





        }//void Update()
    }//public class RifleManager : MonoBehaviour
}//namespace zombiehunter
