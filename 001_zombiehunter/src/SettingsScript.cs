using UnityEngine;

public class SettingsScript : MonoBehaviour
{
	public bool screenNeverSleep;

	private void Start()
	{
		if (this.screenNeverSleep)
		{
			// When the flag is off, the system timeout is left untouched.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	}
}
