/*
 * Draws the Hit texture over the whole screen as two half-width rectangles on every GUI pass.
 * Update runs a fade timer whose flags are set by FadeIn and FadeOut.
 */
using UnityEngine;

namespace zombiehunter
{
	public class HitFade : MonoBehaviour {
		
		public Texture2D Hit;
		
		private float _time;
		public float FadeIn_Time = 1.0f;
		public float FadeOut_Time = 1.0f;
		public float Fade_Max = 1.0f;
		
		public bool FadeIn_ing = true;
		public bool FadeOut_ing = false;
		
		public float alpha = 1.0f;
		
		void OnGUI()
		{
			// 创建一个覆盖半个屏幕的矩形
			GUI.DrawTexture(new Rect(0, 0, Screen.width / 2, Screen.height), Hit);
			
			// 创建一个覆盖另外半个屏幕的矩形
			GUI.DrawTexture(new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height), Hit);
			}
		
		void Update () {
			if(FadeIn_ing) _time += Time.deltaTime;
			if(FadeOut_ing)_time += Time.deltaTime;
			// A finished fade-out resets _time and chains into a fade-in. A finished fade-in just
			// stops, so each FadeOut call runs one out-then-in cycle.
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
