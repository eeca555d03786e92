/*
 * Runs the stage flow and player health for a wave-based session. Static fields (HP, hit, stage,
 * StageNum, TimerOnScreen) are the shared state. Zombie lowers HP and sets hit, Respon reads
 * stage, and RayCastManager adds HP from medic boxes. Each frame Update handles quitting, scene
 * loads, death, the hit sound, the banner countdown and the HUD text, then makes at most one stage
 * transition. That transition is chosen by the current stage together with its goal counter or
 * timer. Each stage has either a kill goal counted by Respon.ZombieSpon or a survival goal counted
 * by TimerOnScreen.
 */
using UnityEngine;

namespace zombiehunter
{
    public class PlayManager : MonoBehaviour
    {

        /// <summary>
        /// Static, so Zombie and RayCastManager change it without a reference, and it keeps its
        /// value across Application.LoadLevel. Start sets it back to 100 whenever a PlayManager
        /// starts.
        /// </summary>
        public static int HP;
        public TextMesh HpText;
        public TextMesh TimerText;
        public static bool hit;

        public Respon Res;

        /// <summary>
        /// Static, so the stage outlives the scene loads below. Start never assigns it, so a newly
        /// loaded scene continues from the stage that triggered the load.
        /// </summary>
        public static Stages stage;

        public static int StageNum;

        public static float TimerOnScreen;


        public GameObject Player;
        public GameObject PlayerTarget;
        public Transform Stage6Pos;
        public Transform Stage7Pos;

        public GameObject TimerOnGame;

        public GameObject StageText_Image;

        public GameObject ClipTEXT;
        public GameObject ClipTEXT2;

        /// <summary>
        /// Seconds the mission banner stays up. While it is positive, Respon.StageChange is held
        /// true, which pauses spawning.
        /// </summary>
        public float StageCool;

        public GameObject Mission;
        public TextMesh MissionText;

        public bool ScreenChange;

        /// <summary>
        /// Seconds to wait in the END stage before the clear scene loads.
        /// </summary>
        public float EndCount;

        // Use this for initialization
        void Start()
        {

            ScreenChange = false;

            EndCount = 10;

            HP = 100;

            StageCool = 3f;

            hit = false;

            Screen.showCursor = false;

            Screen.lockCursor = true;
        }

        // Update is called once per frame
        void Update()
        {
            if (stage == Stages.STAGE1)
            {
                StageNum = 1;

            }

            // Only the STAGE2→STAGE3 and STAGE4→STAGE5 transitions below raise ScreenChange. On
            // the next frame the scene for the new stage loads.
            if (ScreenChange == true)
            {
                if (stage == Stages.STAGE3)
                {
                    ScreenChange = false;
                    Application.LoadLevel("Zombie_GAME2");

                }
                else if (stage == Stages.STAGE5)
                {
                    ScreenChange = false;
                    Application.LoadLevel("Zombie_GAME3");

                }


            }
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();

            }


            if (stage == Stages.END)
            {
                if (EndCount > 0)
                {

                    EndCount -= Time.deltaTime;

                }
                else
                {
                    Application.LoadLevel("Zombie_CLEAR");


                }

            }

            // Death loads the game-over scene. Stage becomes DEATH, so none of the transition
            // branches below can match.
            if (HP <= 0)
            {
                stage = Stages.DEATH;
                Application.LoadLevel("Zombie_GAMEOVER");

            }
            if (HP <= 0)
            {
                HP = 0;
                stage = Stages.DEATH;
                TimerOnGame.SetActive(false);
                StageText_Image.SetActive(false);
                ClipTEXT.SetActive(false);
                ClipTEXT2.SetActive(false);

            }

            // Zombie raises hit on each landed attack. It is cleared after one sound, so several
            // hits in the same frame play the sound only once.
            if (hit == true)
            {
                audio.Play();

                hit = false;

            }

            // While StageCool is positive, the banner shows and spawning is paused through
            // Res.StageChange. Once it reaches zero, both are undone. Example: StageCool 2 at 60
            // fps hides the banner after about 120 frames.
            if (StageCool <= 0)
            {

                Mission.SetActive(false);
                StageText_Image.SetActive(false);
                Res.StageChange = false;

            }

            if (StageCool > 0)
            {
                Mission.SetActive(true);
                StageText_Image.SetActive(true);
                Res.StageChange = true;
                StageCool -= Time.deltaTime;

            }


            HpText.text = string.Format("HP : {0:N0}", HP);
            // Kill stages show the remaining kill count as a whole number. Survival stages show
            // TimerOnScreen with one decimal and count it down here, so the timer only runs while
            // this component updates.
            if (stage == Stages.STAGE1)
            {
                TimerText.text = string.Format("{0:N0}", Respon.ZombieSpon);
            }
            else if (stage == Stages.STAGE2)
            {
                TimerText.text = string.Format("{0:N1}", TimerOnScreen);
                TimerOnScreen -=  Time.deltaTime;

            }
            else if (stage == Stages.STAGE3)
            {
                TimerText.text = string.Format("{0:N0}", Respon.ZombieSpon);

            }
            else if (stage == Stages.STAGE4)
            {
                TimerText.text = string.Format("{0:N1}", TimerOnScreen);
                TimerOnScreen -= Time.deltaTime;
            }

            else if (stage == Stages.STAGE5)
            {
                TimerText.text = string.Format("{0:N0}", Respon.ZombieSpon);
            }
            else if (stage == Stages.STAGE6)
            {
                TimerText.text = string.Format("{0:N0}", Respon.ZombieSpon);
            }
            else if (stage == Stages.STAGE7)
            {
                TimerText.text = string.Format("{0:N1}", TimerOnScreen);
                TimerOnScreen -= Time.deltaTime;
            }




            // The else-if chain lets only one transition fire per frame. Each transition restores
            // HP to 100 and sets StageCool to 2, which shows the new banner. Survival stages set
            // ZombieSpon to 1000. This keeps Respon spawning and stops zombies from clearing
            // themselves on ZombieSpon <= 0.
            if (stage == Stages.STAGE1 && Respon.ZombieSpon <= 0)
            {
                StageNum = 2;
                stage = Stages.STAGE2;
                HP = 100;
                StageCool = 2f;
                Respon.ZombieSpon = 1000;
                TimerOnScreen = 40;
                StageText_Image.renderer.material.mainTexture = Resources.Load<Texture>("image/stage/Stage_2");
                MissionText.text = string.Format("Survive 40 Sec");
            }
            else if (stage == Stages.STAGE2 && TimerOnScreen <= 0)
            {
                StageNum = 3;
                stage = Stages.STAGE3;
                HP = 100;
                StageCool = 2f;
                // ScreenChange makes the next frame load Zombie_GAME2, while stage already reads
                // STAGE3.
                Respon.ZombieSpon = 20;
                StageText_Image.renderer.material.mainTexture = Resources.Load<Texture>("image/stage/Stage_3");
                MissionText.text = string.Format("Kill 20 Zombies");
                ScreenChange = true;

            }
            else if (stage == Stages.STAGE3 && Respon.ZombieSpon <= 0)
            {

                StageNum = 4;
                stage = Stages.STAGE4;
                HP = 100;
                StageCool = 2f;
                Respon.ZombieSpon = 1000;
                TimerOnScreen = 50;
                StageText_Image.renderer.material.mainTexture = Resources.Load<Texture>("image/stage/Stage_4");
                MissionText.text = string.Format("Survive 50 Sec");

            }

            else if (stage == Stages.STAGE4 && TimerOnScreen <=  0)
            {
                StageNum = 5;
                stage = Stages.STAGE5;
                HP =  100;
                StageCool = 2;
                Respon.ZombieSpon = 20;
                StageText_Image.renderer.material.mainTexture = Resources.Load<Texture>("image/stage/Stage_5");
                MissionText.text = string.Format("Kill 20 Zombies");
                ScreenChange = true;

            }

            else if (stage == Stages.STAGE5 && Respon.ZombieSpon <= 0)
            {
                StageNum = 6;
                stage = Stages.STAGE6;
                HP = 100;
                StageCool = 2;
                Respon.ZombieSpon = 20;
                StageText_Image.renderer.material.mainTexture = Resources.Load<Texture>("image/stage/Stage_6");
                MissionText.text = string.Format("Kill 20 Zombies");

                // Stages 6 and 7 stay in the current scene and move the player to a placed marker
                // instead.
                Player.transform.position = Stage6Pos.position;
                Player.transform.rotation = Stage6Pos.rotation;

            }

            else if (stage == Stages.STAGE6 && Respon.ZombieSpon <= 0)
            {
                StageNum = 7;
                stage = Stages.STAGE7;
                HP = 100;
                StageCool = 2;
                Respon.ZombieSpon = 1000;
                TimerOnScreen = 60;
                StageText_Image.renderer.material.mainTexture = Resources.Load<Texture>("image/stage/Stage_7");
                MissionText.text = string.Format("Survive 60 Sec");

                Player.transform.position = Stage7Pos.position;
                Player.transform.rotation = Stage7Pos.rotation;



            }


            else if (stage == Stages.STAGE7 && TimerOnScreen <= 0)
            {
                // END has no HUD or transition branch. From the next frame, the EndCount countdown
                // above takes over, and zombies react to END by falling.
                stage = Stages.END;
                Res.StageChange = true;



            }



        }//void Update()
    }//public class PlayManager : MonoBehaviour
}//namespace zombiehunter
