using UnityEngine;

namespace zombiehunter
{
	public class NoSleep : MonoBehaviour
	{
		private void Start()
		{
			// -1 is SleepTimeout.NeverSleep. Unlike SettingsScript, this applies unconditionally.
			Screen.sleepTimeout = -1;
		}

		private void Update()
		{
		}
	}
}
