using UnityEngine;

namespace zombiehunter
{
    /// <summary>
    /// Animator driver for the fourth zombie rig; the controller must define the Att and Down
    /// triggers.
    /// </summary>
    public class ZombieAnim4 : MonoBehaviour
    {
        public Zombie ZB;

        public Animator Zombie4;

        // Use this for initialization
        void Start()
        {


            Zombie4 = GetComponent<Animator>();

            ZB = GetComponent<Zombie>();


        }

        // Update is called once per frame
        void Update()
        {

            if (ZB.Attack == true)
            {
                Zombie4.SetTrigger("Att");


            }

            // The Down trigger is set every frame while life is zero or less.
            if (ZB.ZombieLife <= 0)
            {

                Zombie4.SetTrigger("Down");

            }








        }//void Update()

    }//public class ZombieAnim4 : MonoBehaviour
}//namespace zombiehunter
