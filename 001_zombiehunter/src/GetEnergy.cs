using UnityEngine;

namespace zombiehunter
{
	/// <summary>
	/// 체력회복 및 물약 획득시 나오는 과녁 연출 매니저 입니다.
	/// </summary>
	public class GetEnergy : Flare
	{
		//준비된 텍스쳐 리스트
		public static Texture[] flareTexture;
		
		//적용할 셰이더 어셋
		private Shader shaderName;
		
		
		#region Unity Method =======================================================
		void Awake()
		{
			
			// This static list is shared by every GetEnergy and kept separate from GetBullet's.
			// Start rebuilds it for each new instance.
			idx = 0;
			//준비된 텍스쳐 리스트와 준비된 개수 만큼 텍스쳐를 담을 수 있도록 객체 준비
			if (flareTexture == null) flareTexture = new Texture[numOfFile];
			
		}
		// Use this for initialization
		void Start()
		{
			// Faces the world origin first, then tilts -90 degrees about the local X axis, the
			// opposite way to GetBullet.
			transform.LookAt(new Vector3(0, 0, 0));
			transform.Rotate(new Vector3(-90, 0, 0));
			
			//준비된 텍스쳐 리스트와 준비된 개수 만큼 텍스쳐를 담을 수 있도록 객체 준비
			flareTexture = new Texture[numOfFile];
			
			//텍스쳐 로딩
			for (int i = 0; i < numOfFile; i++)
			{
				// Frames load as path/fileBase001 onward. A missing resource leaves that slot
				// null.
				string temp = path + "/" + fileBase + GetNumString(i + 1, 3);
				flareTexture[i] = Resources.Load<Texture>(temp);
			}
			
			//머티리얼 준비가 되어 있는 경우
			if (gameObject.GetComponent<MeshRenderer>() != null) 
			{
				//셰이더 할당하기
				shaderName = Shader.Find("Unlit/Transparent");

				//텍스쳐 뿌릴 오브젝트에 머티리얼 입히기
				renderer.material = new Material(shaderName);
			
				//텍스쳐를 입혀질 오브젝트에 텍스쳐를 뿌려준다
				renderer.material.mainTexture = flareTexture[0];
			}
		}
		
		// Update is called once per frame
		void Update()
		{
			//텍스쳐를 그릴 수 있는 상태이고 텍스쳐를 그릴 오브젝트가 준비된 경우
			if (isFire && gameObject.GetComponent<MeshRenderer>() != null)
			{
				//설정 개수를 초과하지 않을 경우
				if (idx < flareTexture.Length)
				{
					//텍스쳐 변경
					renderer.material.mainTexture = flareTexture[idx];
				}
				//텍스쳐가 모두 그려질 경우
				else if(idx>=40)
				{
					// Each Update advances one frame. The last image holds until idx reaches 40,
					// then the object is destroyed immediately.
					Destroy(renderer.material);
					DestroyImmediate(gameObject);
				}
				
				
				//다음 이미지로 넘어가기 위해 idx 증가
				idx++;
			}
		}
		#endregion ==============================================================
	}
}
