/*
 * Seven numbered stages followed by the end and death outcomes.
 */
using UnityEngine;

namespace zombiehunter
{
	public enum Stages
	{
		STAGE1,
		STAGE2,
		STAGE3,
		STAGE4,
		STAGE5,
		STAGE6,
		STAGE7,
		END,
		DEATH
	}
}
