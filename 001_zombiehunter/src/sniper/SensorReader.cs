/*
 * Each frame, polls an Android Java sensor tracker for the head orientation, converts it and hands
 * it to the assigned FusionSensorListener, and uses a single tap to reset yaw. Start must create
 * the shared Java class before Update calls any of the static wrappers.
 */
using UnityEngine;

namespace sniper
{
	public class SensorReader : MonoBehaviour 
	{
		public FusionSensorListener listener;
		private static AndroidJavaClass jc;

		private void Start()
		{
			jc = new AndroidJavaClass ("net.unity.vr.fxvrsdk.sensor.SensorTracker");
		}
		
		private void Update()
		{
			setTapSensitivity(0);
			// On Android the Back button arrives as Escape, so pressing it quits the app.
			if (Application.platform ==RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
			{
				Application.Quit();
			}
			UpdateSensorData();
			Quaternion quaternion = new Quaternion (getQuaternionX(), getQuaternionY(), getQuaternionZ(), getQuaternionW());
			// Negating x and y keeps the rotation angle but reverses the turn about the x and y
			// axes, leaving z unchanged.
			quaternion.x *= -1f;
			quaternion.y *= -1f;
			this.listener.OnSensor (quaternion);
			bool isSingleTapped = IsSingleTapped ();
			// The tap flag is read and cleared every frame, so one tap resets yaw only once.
			resetTap ();
			if (isSingleTapped) {
				resetYaw ();
			}
		}

		private static void UpdateSensorData()
		{
			jc.CallStatic ("FXSensorUpdate", new object[]{});
		}

		private static float getQuaternionX()
		{
			return  jc.CallStatic <float> ("FXSensorGetQuaternionX", new object[]{});
		}

		private static float getQuaternionY()
		{
			return jc.CallStatic <float> ("FXSensorGetQuaternionY", new object[]{});
		}

		private static float getQuaternionZ()
		{
			return jc.CallStatic <float> ("FXSensorGetQuaternionZ", new object[]{});
		}

		private static float getQuaternionW()
		{
			return jc.CallStatic <float> ("FXSensorGetQuaternionW", new object[]{});
		}

		private static void resetTap()
		{
			jc.CallStatic ("FXSensorResetTap", new object[]{});
		}

		private static bool IsSingleTapped()
		{
			return jc.CallStatic <bool> ("FXSensorIsSingleTapped", new object[]{});
		}

		private static void resetYaw() 
		{
			jc.CallStatic ("FXSensorResetYaw", new object[]{});
		}

		private static void resetYawPitch() 
		{
			jc.CallStatic ("FXSensorResetYawPitch", new object[]{});
		}

		private static void setTapSensitivity(int level)
		{
			jc.CallStatic ("FXSensorSetTapSensitivity", new object[]{level});
		}


	}
}
