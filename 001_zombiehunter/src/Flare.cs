using UnityEngine;

namespace zombiehunter
{
	public class Flare : MonoBehaviour
	{
		public Material FlareMaterial;
		
		public string path;		//파일이 있는 폴더의 경로
		public string fileBase;	//파일 첫 이름
		
		public bool isFire;	//파일을 그릴 것인지의 여부
		public int numOfFile;	//준비된 이미지 개수
		
		//해당 인덱스 위치의 이미지를 그림
		public int idx;
		
		/// <summary>
		/// Left-pads num with zeros to size digits. For example, GetNumString(7, 3) gives "007",
		/// and a number longer than size is returned unpadded.
		/// </summary>
		public string GetNumString(int num, int size)
		{
			
			//결과를 리턴할 문자열
			string res = string.Empty;
			
			//숫자가 몇 자리 일까를 저장할 변수
			int numSize = 1;
			
			//원본 숫자를 저장할 변수
			int tmpNum = num;
			
			//자리수 구하기
			while ((num = num / 10) != 0)
			{
				// num is consumed while counting digits, which is why the original is kept in
				// tmpNum.
				numSize++;
			}
			
			//순서대로 번호가 지정되는게 아니기 때문에
			//순서를 위해 쓰는 숫자 앞에 '0'이 몇 번 들어가야 할지를 확인하기 위해
			//자리를 채우는 문자열 크기에서 해당 번호의 숫자 크기를 빼서 그 만큼 '0'을 넣어준다
			for (int i = 0; i < size - numSize; i++)
			{
				res += "0";
			}
			
			res += tmpNum + string.Empty;
			
			//결과 리턴
			return res;
		}
		
	}
}
