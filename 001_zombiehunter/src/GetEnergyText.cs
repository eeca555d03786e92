/*
 * Blinks this object's material whenever PlayManager.HP rises between frames, switching between
 * oriColor and transparent every 0.2 seconds for five toggles.
 */
using UnityEngine;

namespace zombiehunter
{
	public class GetEnergyText : MonoBehaviour
	{
		/// <summary>
		/// Starting at 100 means no blink on the first frame unless HP begins above 100.
		/// </summary>
		private int preHp = 100;

		private int loopNum;

		private bool loopOn;

		public Color oriColor;

		private bool colorOn;

		private float charge;

		private void Start()
		{
			this.loopOn = false;
			this.colorOn = false;
			base.renderer.material.color = Color.clear;
		}

		private void Update()
		{
			if (this.preHp < PlayManager.HP)
			{
				this.loopOn = true;
				base.renderer.material.color = this.oriColor;
				this.colorOn = true;
			}
			if (this.loopOn)
			{
				this.charge += Time.deltaTime;
				// Charge resets to zero instead of carrying the remainder, so each toggle takes at
				// least 0.2 seconds.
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
				if (this.loopNum == 5)
				{
					this.loopOn = false;
					this.loopNum = 0;
					this.charge = 0f;
				}
			}
			this.preHp = PlayManager.HP;
		}
	}
}
