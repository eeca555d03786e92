/*
 * Two states, playing or stopped, for whether game play is running.
 */
using UnityEngine;

namespace zombiehunter
{
	public enum GamePlay
	{
		PLAY,
		STOP
	}
}
