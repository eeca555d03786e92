using UnityEngine;

namespace zombiehunter
{
    /// <summary>
    /// Animator version: Att trigger on the frame Zombie sets Attack, Down trigger while ZombieLife
    /// is zero or less.
    /// </summary>
    public class ZombieAnim1 : MonoBehaviour
    {


        public Zombie ZB;


        public Animator Zombie1;
        // Use this for initialization
        void Start()
        {

            Zombie1 = GetComponent<Animator>();
            ZB = GetComponent<Zombie>();
        }

        // Update is called once per frame
        void Update()
        {
            if (ZB.Attack == true)
            {


                Zombie1.SetTrigger("Att");


            }

            // Repeats every frame until Zombie destroys itself, so the Down trigger is set on each
            // of those frames.
            if (ZB.ZombieLife <= 0)
            {

                Zombie1.SetTrigger("Down");

            }



        }//void Update()
    }//public class ZombieAnim1 : MonoBehaviour
}//namespace zombiehunter
