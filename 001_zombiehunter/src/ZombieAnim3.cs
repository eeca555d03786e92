using UnityEngine;

namespace zombiehunter
{
    /// <summary>
    /// Animator driver for the third zombie rig, with the same trigger names and conditions as the
    /// other animator scripts.
    /// </summary>
    public class ZombieAnim3 : MonoBehaviour
    {

        public Zombie ZB;

        public Animator Zombie3;

        // Use this for initialization
        void Start()
        {

            Zombie3 = GetComponent<Animator>();

            ZB = GetComponent<Zombie>();


        }

        // Update is called once per frame
        void Update()
        {

            if (ZB.Attack == true)
            {
                Zombie3.SetTrigger("Att");


            }

            // Needs the Zombie component on the same object or ZB stays null.
            if (ZB.ZombieLife <= 0)
            {

                Zombie3.SetTrigger("Down");

            }







        }//void Update()

    }//public class ZombieAnim3 : MonoBehaviour
}//namespace zombiehunter
