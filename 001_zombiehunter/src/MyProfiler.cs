using UnityEngine;

namespace zombiehunter
{
	// 量を計測するための変数（メッシュ）
	public class MyProfiler : MonoBehaviour {
		// mesh
		public static float _meshLoadingTime = 0f;
		// material
		public static float _materialLoadingTime;
		// alphaTexture
		public static float _alphaTextureLoadingTime;	
		
		public GUISkin newSkin;
		
		//フレームレート計算用
		private float timeA;
		/// <summary>
		/// fps counts Updates in a window just over one second. When the window closes, lastFps =
		/// fps + 1 also counts the closing frame, e.g. 59 counted gives 60.
		/// </summary>
		private int fps;
		private int lastFps;
		
		// Use this for initialization
		void Start () {
			timeA=Time.timeSinceLevelLoad;
		}
		
		// Update is called once per frame
		void Update () {
			//フレームレートを計算
			//前回のフレームから今まで1秒以下ならば
			if(Time.timeSinceLevelLoad-timeA<=1){
				//フレーム数を足しこんでいき
				fps++;
			}else{
				//とにかくフレームを足しこみ
				lastFps=fps+1;
				timeA=Time.timeSinceLevelLoad;
				fps=0;
			}
		}
		
		/// <summary>
		/// 메쉬 로딩 타임.
		/// </summary>
		/// <param name="time">시간.</param>
		public static void SetMeshLoadingTime(float time){
			// These static setters only store the value, so the last call wins for all instances.
			_meshLoadingTime=time;
		}
		
		/// <summary>
		/// material 로딩 타임.
		/// </summary>
		/// <param name="time">Time.</param>
		public static void SetMaterialLoadingTime(float time){
			_materialLoadingTime=time;
		}
		
		/// <summary>
		/// 알파 텍스쳐 로딩 타임.
		/// </summary>
		/// <param name="time">Time.</param>
		public static void SetAlphaTextureLoadingTime(float time){
			_alphaTextureLoadingTime=time;
		}

	}
}
