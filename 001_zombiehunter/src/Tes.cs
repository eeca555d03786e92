using UnityEngine;

namespace zombiehunter
{
    /// <summary>
    /// Test script: holding A, S or D plays the walk, down or attack clip, restarting it every
    /// frame the key is held.
    /// </summary>
    public class Tes : MonoBehaviour
    {


        // Use this for initialization
        void Start()
        {


        }

        // Update is called once per frame
        void Update()
        {

            if (Input.GetKey(KeyCode.A))
            {

                gameObject.animation.Play("ZombieWalk");


            }

            if (Input.GetKey(KeyCode.S))
            {

                gameObject.animation.Play("ZombieDown");


            }

            if (Input.GetKey(KeyCode.D))
            {

                gameObject.animation.Play("ZombieAtt");





            }




        }//void Update()
    }//public class Tes : MonoBehaviour
}//namespace zombiehunter
