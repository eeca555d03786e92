using UnityEngine;

namespace zombiehunter
{
    /// <summary>
    /// Animator driver for the second zombie rig; same Att and Down trigger rules as ZombieAnim1.
    /// </summary>
    public class ZombieAnim2 : MonoBehaviour
    {
        public Zombie ZB;

        public Animator Zombie2;

        // Use this for initialization
        void Start()
        {

            Zombie2 = GetComponent<Animator>();
            ZB = GetComponent<Zombie>();
        }

        // Update is called once per frame
        void Update()
        {
            if (ZB.Attack == true)
            {
                Zombie2.SetTrigger("Att");


            }

            // Down is set again each frame until the Zombie component is removed on the same death
            // frame.
            if (ZB.ZombieLife <= 0)
            {

                Zombie2.SetTrigger("Down");

            }





        }//void Update()
    }//public class ZombieAnim2 : MonoBehaviour
}//namespace zombiehunter
