using UnityEngine;

public class SettingsScript : MonoBehaviour
{
	public bool screenNeverSleep;

	private void Start()
	{
		if (this.screenNeverSleep)
		{
			// -1 is SleepTimeout.NeverSleep. When the flag is off, the system timeout is left
			// untouched.
			Screen.sleepTimeout = -1;
		}
	}
}
