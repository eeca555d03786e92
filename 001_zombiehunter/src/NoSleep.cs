using UnityEngine;

namespace zombiehunter
{
	public class NoSleep : MonoBehaviour
	{
		private void Start()
		{
			// Unlike SettingsScript, this applies unconditionally.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}

		private void Update()
		{
		}
	}
}
