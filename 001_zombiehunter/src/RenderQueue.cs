/*
 * Sets every material on this renderer to the render queue chosen in ObejctRQ at start.
 */
using UnityEngine;

namespace zombiehunter
{
	public class RenderQueue : MonoBehaviour
	{
		public enum RenderQueueLayer
		{
			Layer0 = 2000,
			Layer1 = 2001,
			Layer2 = 3000,
			Layer3 = 3001,
			/// <summary>
			/// Layer4 to Layer6 continue from Layer3 as 3002, 3003 and 3004.
			/// </summary>
			Layer4,
			Layer5,
			Layer6
		}

		public RenderQueueLayer ObejctRQ;

		private void Start()
		{
			for (int i = 0; i < base.renderer.materials.Length; i++)
			{
				base.renderer.materials[i].renderQueue = (int)this.ObejctRQ;
			}
		}
	}
}
