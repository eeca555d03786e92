/*
 * Controls one zombie. It tracks its distance to the object tagged Player and groans at random
 * intervals. Within 3.5 units it turns toward the player and removes 5 HP through PlayManager
 * every AttCool seconds. When its life reaches zero, or the game reaches END, it removes its
 * collider, spawns a fallen body and may drop an item. It then destroys itself three seconds
 * later. The public distanse, Attack and ZombieLife fields are read by the per-model animation
 * scripts.
 */
using UnityEngine;

namespace zombiehunter
{
    public class Zombie : MonoBehaviour
    {

        public GameObject player;
        public float distanse;
        public float SandByDistanse;

        public float SoundTime;

        public int BoxDrop;

        public int RandomItem;

        public GameObject BulBox;
        public GameObject MedBox;
        public GameObject M4A1;

        public float AttCool;
        public float Att;
        public bool Attack;

        Vector3 DropPostion;

        public bool Move = true;

        public GameObject Zombie_down;
        public GameObject BleedPos;

        public int ZombieLife = 1;

        public float endTime = 3;

        // Use this for initialization
        void Start()
        {

            AttCool = 2.4f;

            RandomItem = Random.Range(0, 3);
            // The int overload of Random.Range excludes the upper bound. So BoxDrop is 1–29 and
            // drops only on 5 or 10, a 2-in-29 chance, and RandomItem 0–2 picks the rifle, medic
            // box or ammo box.
            BoxDrop = Random.Range(1, 30);

            SoundTime = 0;


            player = GameObject.FindGameObjectWithTag("Player");

        }//void Start()


        void Sounds()
        {

            audio.Play();

            // Int overload, so the next groan comes 3 or 4 s later.
            SoundTime = Random.Range(3, 5);


        }//void Sounds()

        // Update is called once per frame
        void Update()
        {

            distanse = Vector3.Distance(player.transform.position, transform.position);

            
			// Once the kill counter is spent, every zombie still alive removes itself.
			if (Respon.ZombieSpon <= 0)
			{

				Destroy(gameObject);

			}

            if (SoundTime <= 0)
            {

                Sounds();


            }
            else
            {

                SoundTime -= Time.deltaTime;


            }

            // Attack is true only on the frame a hit lands, so animation scripts see a one-frame
            // signal.
            Attack = false;

            if (distanse <= 3.5f && ZombieLife > 0)
            {

                transform.rotation = Quaternion.Slerp(transform.rotation,
                                                   Quaternion.LookRotation(player.transform.position - transform.position),
                                                  50 * Time.deltaTime);

                // Att starts at 0, so the first hit lands on the first frame in range, and later
                // hits wait 2.4 s.
                if (Att <= 0)
                {
                    PlayManager.HP -= 5;

                    PlayManager.hit = true;

                    Att = AttCool;

                    Attack = true;

                }



                else
                {
                    Attack = false;

                    Att -= Time.deltaTime;

                }






            }//if

            DropPostion = transform.position;
            DropPostion.y += 0.5f;

            if (ZombieLife <= 0 || PlayManager.stage == Stages.END)
            {

                Destroy(GetComponent<CapsuleCollider>());
                Instantiate(Zombie_down, transform.position, transform.rotation);
                Destroy(gameObject, 3);


                if (BoxDrop == 5 || BoxDrop == 10)
                {
                    if (RandomItem == 1)
                    {
                        Instantiate(BulBox, DropPostion, transform.rotation);
                    }
                    else if (RandomItem == 2)
                    {
                        Instantiate(MedBox, DropPostion, transform.rotation);
                    }
                    else if (RandomItem == 0)
                    {
                        Instantiate(M4A1, DropPostion, transform.rotation);
                    }



                }

                // Only real kills count toward the goal; zombies felled by END do not.
                if (ZombieLife <= 0)
                {
                    Respon.ZombieSpon--;

                }

                // Removing this component stops its Update, so the death handling above runs only
                // once.
                Destroy(this);



            }




        }//void Update()
    }//public class Zombie : MonoBehaviour
}//namespace zombiehunter
