/*
 * Gaze menu for the end screen: a 200-unit forward ray finds the hovered label, turns it red and
 * adds to times. After 1 s, Main loads Zombie_OPENING and Exit loads MAIN. Retry resets shared
 * PlayManager and Respon state and reloads the level for the current stage. The coroutines clear
 * onoff, and NewScene also destroys this component.
 */
using UnityEngine;
using System.Collections;

namespace zombiehunter
{
	public class EndRay : MonoBehaviour {
		public float times;
		public TextMesh GameExit;
		public TextMesh GameMain;
		public TextMesh GameRetry;
		public GameObject loadView;
		
		public int num;
		public bool onoff;
		// Use this for initialization
		void Start () {
			times=0.0f;
			onoff=true;
		}
		
		// Update is called once per frame
		void Update () {
			Debug.DrawRay(transform.position,transform.forward*50f,Color.red);
			
			RaycastHit hit;
			
			if(Physics.Raycast(transform.position,transform.forward,out hit,200.0f))
			{
				if(hit.collider.name == "Main")
				{
					//视线覆盖时变红
					GameMain.color = Color.red;
					if(times > 1.0f && onoff)
					{
						//使用协程异步的载入场景
						StartCoroutine(NewScene("Zombie_OPENING"));
					}
					else
					{
						times +=Time.deltaTime;
					}
				}
				else if(hit.collider.name == "Exit")
				{

					GameExit.color = Color.red;
					// Unlike Main and Retry, this branch does not check onoff. NewScene's
					// Destroy(this) is what stops further Update calls.
					if(times > 1.0f)
					{
						
						StartCoroutine(NewScene("MAIN"));
					}
					else
					{
						times +=Time.deltaTime;
					}
				}
				else if(hit.collider.name == "Retry")
				{
					GameRetry.color = Color.red;
					if(times > 1.0f && onoff)
					{
						StartCoroutine("retryScene");
					}
					else
					{
						times +=Time.deltaTime;
					}
				}
				else
				{
					GameMain.color = Color.white;
					GameExit.color = Color.white;
					times= 0.0f;
					GameRetry.color = Color.white;
				}
			}
		}
		
		IEnumerator retryScene()
		{
			onoff=false;
				// Maps StageNum to a build index and a stage to restart. For example, StageNum 3
				// loads index 2, sets STAGE2 and sets TimerOnScreen to -0.1. For any StageNum
				// outside 1–7, num keeps whatever value it already had.
				if(PlayManager.StageNum==1)
				{
					num=1;
					PlayManager.stage=Stages.STAGE1;
				}
				else if(PlayManager.StageNum==2)
				{
					num=1;
					PlayManager.stage=Stages.STAGE1;
					Respon.ZombieSpon=0;
				}
				else if(PlayManager.StageNum==3)
				{
					num=2;
					PlayManager.stage=Stages.STAGE2;
					PlayManager.TimerOnScreen=-0.1f;
				}
				else if(PlayManager.StageNum==4)
				{
					num=2;
					PlayManager.stage=Stages.STAGE3;
					Respon.ZombieSpon=0;
				}
				else if(PlayManager.StageNum==5)
				{
					num=3;
					PlayManager.stage=Stages.STAGE4;
					PlayManager.TimerOnScreen=-0.1f;
				}
				else if(PlayManager.StageNum==6)
				{
					num=3;
					PlayManager.stage=Stages.STAGE5;
					Respon.ZombieSpon=0;
				}
				else if(PlayManager.StageNum==7)
				{
					num=3;
					PlayManager.stage=Stages.STAGE6;
					Respon.ZombieSpon=0;
				}
			
			AsyncOperation async;
			async = Application.LoadLevelAsync(num);
			loadView.SetActive(true);
			yield return async;
		}
		
		IEnumerator NewScene(string levelname)
		{
			onoff=false;
			AsyncOperation async;
			async = Application.LoadLevelAsync(levelname);
			loadView.SetActive(true);
			Destroy(this);
			yield return async;
		}
	}
}
