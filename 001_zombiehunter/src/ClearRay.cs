/*
 * Gaze menu for the clear screen: each frame a 100-unit ray along this transform's forward axis
 * finds the hovered label, turns it red and adds frame time to times. After 3 s, Main loads the
 * Main scene, Retry loads build index 1, and Exit quits.
 */
using UnityEngine;
using System.Collections;

namespace zombiehunter
{
	public class ClearRay : MonoBehaviour {
		public float times;
		public TextMesh GameExit;
		public TextMesh GameMain;
		public TextMesh GameRetry;
		public GameObject loadView;
		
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
			
			if(Physics.Raycast(transform.position,transform.forward,out hit,100.0f))
			{
				if(hit.collider.gameObject.name == "Main")
				{
					//视线覆盖时变红
					GameMain.color = Color.red;
					// The coroutines clear onoff, so a load starts only once even while the gaze
					// stays on the item.
					if(times > 3.0f && onoff)
					{
						//使用协程异步的载入场景
						StartCoroutine("mainScene");
					}
					else
					{
						times +=Time.deltaTime;
					}
				}
				else if(hit.collider.gameObject.name == "Exit")
				{
					GameExit.color = Color.red;
					if(times > 3.0f)
					{
						Application.Quit();
					}
					else
					{
						times +=Time.deltaTime;
					}
				}
				else if(hit.collider.gameObject.name == "Retry")
				{
					GameRetry.color = Color.red;
					if(times > 3.0f && onoff)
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
					// Hitting any other collider resets all labels and the timer. A ray that hits
					// nothing changes neither.
					GameMain.color = Color.white;
					GameExit.color = Color.white;
					GameRetry.color = Color.white;
					times= 0.0f;
				}
			}
		}
		
		IEnumerator retryScene()
		{
			onoff=false;
			AsyncOperation async;
			async = Application.LoadLevelAsync(1);
			loadView.SetActive(true);
			yield return async;
		}
		
		IEnumerator mainScene()
		{
			onoff=false;
			AsyncOperation async;
			async = Application.LoadLevelAsync("Main");
			loadView.SetActive(true);
			yield return async;
		}
	}
}
