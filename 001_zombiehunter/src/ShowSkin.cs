/*
 * Holds inspector settings for a GUI skin, an icon and an element size.
 */
using UnityEngine;

namespace zombiehunter
{
	public class ShowSkin : MonoBehaviour
	{
		public GUISkin skin;

		public Texture2D testIcon;

		private bool testBool;

		private int selection;

		public float elemWidth = 100f;

		public float elemHeight = 30f;
	}
}
