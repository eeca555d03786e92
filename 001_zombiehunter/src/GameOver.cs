/*
 * Makes the Text label pulse: _time drives a Color.Lerp from opaque white to transparent, then the
 * flags swap and it lerps back, looping without end. Escape quits the application.
 */
using UnityEngine;

namespace zombiehunter
{
	public class GameOver : MonoBehaviour {
		public TextMesh Text;
		
		
		private float _time;
		public float FadeIn_Time = 1.0f;
		public float FadeOut_Time = 1.0f;
		public float Fade_Max = 1.0f;
		
		public bool FadeIn_ing = true;
		public bool FadeOut_ing = false;

		void Start () {
		}
		
		void Update () {
			if(Input.GetKey(KeyCode.Escape)) Application.Quit();
			if(FadeIn_ing)
			{
				_time += Time.deltaTime;
				Text.color = Color.Lerp(new Color(255, 255, 255, Fade_Max), new Color(0, 0, 0, 0), _time / FadeIn_Time);
			}
			
			if(FadeOut_ing)
			{
				_time += Time.deltaTime;
				Text.color = Color.Lerp(new Color(0, 0, 0, 0), new Color(255, 255, 255, Fade_Max), _time / FadeOut_Time);
			}
			
			// Both phase switches test FadeIn_Time, so FadeOut_Time only scales the fade-out lerp
			// and does not set how long that phase lasts.
			if (_time >= FadeIn_Time && FadeOut_ing)
			{
				_time = 0.0f;
				FadeOut_ing = false;
				FadeIn_ing = true;
			}
			
			if (_time >= FadeIn_Time && FadeIn_ing)
			{
				_time = 0.0f;
				FadeIn_ing = false;
				FadeOut_ing = true;
			}
		}
	}
}
