/*
 * Blinks this object's material when the rifle manager's MaxClip value rises, switching between
 * oriColor and transparent every 0.2 seconds five times, then leaving it clear.
 */
using UnityEngine;

namespace zombiehunter
{
	public class GetBulletText : MonoBehaviour
	{
		private int preMaxClip;

		private int loopNum;

		private bool loopOn;

		public Color oriColor;

		private bool colorOn;

		private float charge;

		public RifleManager RM;

		private void Start()
		{
			this.loopOn = false;
			this.colorOn = false;
			base.renderer.material.color = Color.clear;
		}

		private void Update()
		{
			// preMaxClip starts at 0, so a positive MaxClip on the first frame also starts a
			// blink.
			if (this.preMaxClip < this.RM.MaxClip)
			{
				this.loopOn = true;
				base.renderer.material.color = this.oriColor;
				this.colorOn = true;
			}
			if (this.loopOn)
			{
				this.charge += Time.deltaTime;
				if (this.charge > 0.2f)
				{
					if (this.colorOn)
					{
						this.colorOn = false;
						base.renderer.material.color = Color.clear;
					}
					else
					{
						this.colorOn = true;
						base.renderer.material.color = this.oriColor;
					}
					this.loopNum++;
					this.charge = 0f;
				}
				// Five toggles that start from visible end on Color.clear.
				if (this.loopNum == 5)
				{
					this.loopOn = false;
					this.loopNum = 0;
					this.charge = 0f;
				}
			}
			this.preMaxClip = this.RM.MaxClip;
		}
	}
}
