/*
 * Spins this object one degree about its Y axis every frame.
 */
using UnityEngine;

namespace zombiehunter
{
	public class rotate : MonoBehaviour
	{
		private void Start()
		{
		}

		private void Update()
		{
			base.transform.Rotate(new Vector3(0f, 1f, 0f));
		}
	}
}
