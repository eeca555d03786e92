/*
 * Gaze menu for the title screen: a 50-unit forward ray finds the hovered label, turns it red and
 * adds to times. After 1 s on Start it loads Zombie_GAME1 and sets the shared stage to STAGE1.
 * After 1 s on Exit it loads MAIN.
 */
using UnityEngine;
using System.Collections;

namespace zombiehunter
{
	public class MainRay : MonoBehaviour {
		public float times;
		public TextMesh GameStart;
		public TextMesh GameExit;
		
		public GameObject loadView;
		
		public bool onoff;
		// Use this for initialization
		void Start () {
			times=0.0f;
			onoff=true;
		}
		
		// Update is called once per frame
		void Update () {
			Debug.DrawRay(transform.position, transform.forward*50f, Color.red);
			
			RaycastHit hit;
			
			if(Physics.Raycast(transform.position,transform.forward,out hit,50.0f))
			{
				if(hit.collider.name == "Start")
				{
					//视线覆盖时变红
					GameStart.color = Color.red;
					
					if(times > 1.0f  && onoff)
					{
						StartCoroutine(NewScene("Zombie_GAME1"));
						PlayManager.stage=Stages.STAGE1;
					}
					else
					{
						times +=Time.deltaTime;
					}
				}
				else if(hit.collider.name == "Exit")
				{
					GameExit.color = Color.red;
					if(times > 1.0f && onoff)
					{
						StartCoroutine(NewScene("MAIN"));
					}
					else
					{
						times +=Time.deltaTime;
					}
				}
				else
				{
					GameStart.color = Color.white;
					GameExit.color = Color.white;
					// Any other collider resets the labels and the timer. A ray that hits nothing
					// changes neither, so gaze time carries over a brief miss.
					times= 0.0f;
				}
			}
		}
		
		IEnumerator NewScene(string levelname)
		{
			onoff=false;
			AsyncOperation async;
			async = Application.LoadLevelAsync(levelname);
			loadView.SetActive(true);
			yield return async;
		}
	}
}
