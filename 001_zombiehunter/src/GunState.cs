/*
 * The two weapon kinds a player can hold: rifle or pistol.
 */
using UnityEngine;

namespace zombiehunter
{
	public enum GunState
	{
		Rifle,
		Pistol
	}
}
