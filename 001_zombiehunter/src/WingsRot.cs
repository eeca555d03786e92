/*
 * Spins four rotor objects every frame at 1000 degrees per second scaled by frame time, the upper
 * ones one way and the lower ones the opposite way. When Finish is set, it plays the ending
 * animation on Aphache.
 */
using UnityEngine;

namespace zombiehunter
{
    public class WingsRot : MonoBehaviour
    {
        public GameObject Left_DownWings;
        public GameObject Left_UpWings;
        public GameObject Right_DownWings;
        public GameObject Right_UpWings;

        public GameObject Aphache;

        public bool Finish;

        // Use this for initialization
        void Start()
        {


        }

        // Update is called once per frame
        void Update()
        {

            Left_UpWings.transform.Rotate(Vector3.up * Time.deltaTime * 1000);
            Left_DownWings.transform.Rotate(Vector3.down * Time.deltaTime * 1000);

            Right_UpWings.transform.Rotate(Vector3.up * Time.deltaTime * 1000);
            Right_DownWings.transform.Rotate(Vector3.down * Time.deltaTime * 1000);

            // Finish is cleared right after Play, so the animation starts once each time the flag
            // is set.
            if (Finish == true)
            {
                Aphache.animation.Play("AH-64D_Ending");
                Finish = false;
            }




        }//void Update()
    }//public class WingsRot : MonoBehaviour
}//namespace zombiehunter
