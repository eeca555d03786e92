/*
 * Same animation selection as Zombie1 for a second model. It plays ZombieAtt2 at 1.3× speed when
 * Zombie flags an attack or the zombie is idle within 4 units. It plays the down clip once life is
 * gone or the game has ended, and ZombieWalk2 at 1.5× when idle farther away. Zombie_Down keeps
 * the fall from restarting.
 */
using UnityEngine;

namespace zombiehunter
{
    public class Zombie2 : MonoBehaviour
    {

        public Zombie ZB;

        public bool Zombie_Down;


        // Use this for initialization
        void Start()
        {

            Zombie_Down = false;
            ZB = GetComponent<Zombie>();

        }

        // Update is called once per frame
        void Update()
        {
            animation["ZombieWalk2"].speed = 1.5f;

            animation["ZombieAtt2"].speed = 1.3f;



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
                    animation.CrossFade("ZombieAtt2");

                }


            }

            // The END stage forces the fall even for a zombie with life left.
            if (ZB.ZombieLife <= 0 && Zombie_Down == false || PlayManager.stage == Stages.END)
            {

                Destroy(GetComponent<Collider>());
                Zombie_Down = true;
                animation.CrossFade("ZombieDown");

            }
            else if (animation.isPlaying == false && Zombie_Down == false && ZB.distanse > 4f)
            {


                animation.CrossFade("ZombieWalk2");

            }






        }//void Update()
    }//public class Zombie2 : MonoBehaviour
}//namespace zombiehunter
