/*
 * Spawns zombies at random points for the current stage while the static ZombieSpon counter is
 * above zero. Spawning only happens while StageChange is false. Each spawn picks one of four
 * prefabs in Zombies and one of three points in the stage's point array, then waits ResponCoolTime
 * seconds. ZombieSpon is shared: PlayManager sets it per stage and reads it as the kill goal, and
 * Zombie decrements it on each kill.
 */
using UnityEngine;

namespace zombiehunter
{
    public class Respon : MonoBehaviour
    {
        /// <summary>
        /// Stages 1–5 use ResponPoint1, stage 6 uses ResponPoint2 and stage 7 uses ResponPoint3.
        /// Random.Range(0, 3) gives 0–2, so each array needs at least three entries.
        /// </summary>
        public GameObject[] ResponPoint1;
        public GameObject[] ResponPoint2;
        public GameObject[] ResponPoint3;

        /// <summary>
        /// Random.Range(0, 4) gives indices 0–3, so this array and Life each need at least four
        /// entries, matched by index.
        /// </summary>
        public GameObject[] Zombies;

        public float ResponCoolTime;

        public PlayManager PM;

        public Zombie[] Life;

        public bool StageChange;

        public int a;

        public int RandomPoint;

        public static int ZombieSpon;

        public int sponw;

        // Use this for initialization
        void Start()
        {
            StageChange = false;

            ResponCoolTime = 0;

            // ZombieSpon is only seeded here for stage 1; later stages get it from PlayManager's
            // transitions.
            if (PlayManager.stage == Stages.STAGE1)
            {

                ZombieSpon = 15;
            }


        }

        // Update is called once per frame
        void Update()
        {
            // Copies the static counter into an instance field every frame.
            sponw = ZombieSpon;
            if (StageChange == false)
            {



                // A spawn needs both a spent cooldown and kills remaining. Otherwise the cooldown
                // keeps counting down, including while ZombieSpon is zero.
                if (ResponCoolTime <= 0 && ZombieSpon > 0)
                {
                    a = Random.Range(0, 4);
                    RandomPoint = Random.Range(0, 3);

                    if (PlayManager.stage == Stages.STAGE1)
                    {

                        Instantiate(Zombies[a], ResponPoint1[RandomPoint].transform.position, Quaternion.identity);


                    }

                    else if (PlayManager.stage == Stages.STAGE2)
                    {



                        Instantiate(Zombies[a], ResponPoint1[RandomPoint].transform.position, Quaternion.identity);
                        ResponCoolTime = 4;



                    }


                    else if (PlayManager.stage == Stages.STAGE3)
                    {
                        Instantiate(Zombies[a], ResponPoint1[RandomPoint].transform.position, Quaternion.identity);


                    }

                    else if (PlayManager.stage == Stages.STAGE4)
                    {


                        Instantiate(Zombies[a], ResponPoint1[RandomPoint].transform.position, Quaternion.identity);
                        ResponCoolTime = 4;
                    }

                    else if (PlayManager.stage == Stages.STAGE5)
                    {
                        Instantiate(Zombies[a], ResponPoint1[RandomPoint].transform.position, Quaternion.identity);

                    }


                    else if (PlayManager.stage == Stages.STAGE6)
                    {

                        Instantiate(Zombies[a], ResponPoint2[RandomPoint].transform.position, Quaternion.identity);

                    }


                    else if (PlayManager.stage == Stages.STAGE7)
                    {


                        Instantiate(Zombies[a], ResponPoint3[RandomPoint].transform.position, Quaternion.identity);
                        ResponCoolTime = 4;


                    }


                    // Every stage except 7 ends with a 6 s cooldown, which replaces the 4 s set in
                    // stages 2 and 4. Stage 7 keeps 4 s.
                    if (PlayManager.stage != Stages.STAGE7)
                    {

                        ResponCoolTime = 6;
                    }
                    


                    // The life written for the chosen index is 3 in stages 1–2, 4 in stages 3–4
                    // and 5 in stages 5–7. Other stages leave it unchanged.
                    if (PlayManager.stage == Stages.STAGE1 || PlayManager.stage == Stages.STAGE2)
                    {
                        Life[a].ZombieLife = 3;

                    }

                    else if (PlayManager.stage == Stages.STAGE3 || PlayManager.stage == Stages.STAGE4)
                    {
                        Life[a].ZombieLife = 4;



                    }

                    if (PlayManager.stage == Stages.STAGE5 || PlayManager.stage == Stages.STAGE6 || PlayManager.stage == Stages.STAGE7)
                    {
                        Life[a].ZombieLife = 5;

                    }



                }
                else
                {
                    ResponCoolTime -= Time.deltaTime;
                }



            }//if (StageChange == false)





        }//void Update()
    }//public class Respon : MonoBehaviour
}//namespace zombiehunter
