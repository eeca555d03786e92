/*
 * Picks legacy animations for one zombie model from the Zombie component on the same object. It
 * plays an attack clip when Zombie flags an attack, or when idle within 4 units. It plays the down
 * clip once life is gone or the game has ended. Otherwise, when idle farther away, it plays a
 * walking clip at 1.5× speed. Zombie_Down keeps the fall from restarting.
 */
using UnityEngine;

namespace zombiehunter
{
    public class Zombie1 : MonoBehaviour
    {

        public Zombie ZB;

        public bool Zombie_Down;


        public Collider Col;


        // Use this for initialization
        void Start()
        {

            Col = GetComponent<Collider>();
            Zombie_Down = false;
            ZB = GetComponent<Zombie>();

        }

        // Update is called once per frame
        void Update()
        {


            animation["ZombieWalk1"].speed = 1.5f;


            // && binds tighter than ||, so Zombie's attack flag enters this branch regardless of
            // the other conditions.
            if (ZB.Attack == true || animation.isPlaying == false && Zombie_Down == false && ZB.distanse <= 4f)
            {


                if (ZB.ZombieLife <= 0)
                {
                    Destroy(GetComponent<Collider>());
                    Zombie_Down = true;
                    animation.CrossFade("ZombieDown");

                }
                else
                {
                    animation.CrossFade("ZombieAtt1");

                }


            }

            if (ZB.ZombieLife <= 0 && Zombie_Down == false || PlayManager.stage == Stages.END)
            {

                Destroy(GetComponent<Collider>());
                Zombie_Down = true;
                animation.CrossFade("ZombieDown");

            }
            else if (animation.isPlaying == false && Zombie_Down == false && ZB.distanse > 4f)
            {


                animation.CrossFade("ZombieWalk1");



            }






        }//void Update()
    }//public class Zombie1 : MonoBehaviour
}//namespace zombiehunter
