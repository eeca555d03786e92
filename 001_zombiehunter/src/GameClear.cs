using UnityEngine;

namespace zombiehunter
{
	public class GameClear : MonoBehaviour {
		private float Timer=15f;
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
			// Quits the application 15 seconds after this component starts updating.
			Timer-=Time.deltaTime;
			if(Timer<=0){
				Application.Quit();
			}
		
		}
	}
}
