/*
 * Fades a GUITexture placed on the right half of the screen. The fade-in lerps its colour from
 * mid-grey at Fade_Max alpha to transparent. The fade-out lerps from transparent to black. Each
 * phase ends when _time reaches FadeIn_Time.
 */
using UnityEngine;

namespace zombiehunter
{
	public class HitFade2 : MonoBehaviour {
		
		public GUITexture Hit;
		
		private float _time;
		public float FadeIn_Time = 1.0f;
		public float FadeOut_Time = 1.0f;
		public float Fade_Max = 1.0f;
		
		public bool FadeIn_ing = true;
		public bool FadeOut_ing = false;
		
		void Start()
		{
			// Place the texture on the right half of the screen
			Hit.pixelInset = new Rect(Screen.width/2, 0, Screen.width/2, Screen.height);
			
		}
		
		void Update () {
			if(FadeIn_ing)
			{
				_time += Time.deltaTime;
				Hit.color = Color.Lerp(new Color(125/255f, 125/255f, 125/255f, Fade_Max), new Color(0, 0, 0, 0), _time / FadeIn_Time);
			}
			
			if(FadeOut_ing)
			{
				_time += Time.deltaTime;
				Hit.color = Color.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, Fade_Max), _time / FadeOut_Time);
			}
			
			// A finished fade-out resets the timer and chains into a fade-in. A finished fade-in
			// just stops, so FadeOut gives one dark-then-clear cycle.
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
			}
		}
		
		public void FadeIn()
		{
			FadeIn_ing = true;
		}
		
		public void FadeOut()
		{
			FadeOut_ing = true;
		}
	}
}
