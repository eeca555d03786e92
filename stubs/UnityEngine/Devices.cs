// Stand-ins of the headset's SDKs, reached through AndroidJavaClass under their Java names. No
// device is rebuilt: each holds what the host or a test feeds it, and answers as the device would.
using UnityEngine;

namespace net.unity.vr.fxvrsdk.sensor
{
	/// <summary>The FXVR head sensor: orientation, single tap and recentring.</summary>
	public static class SensorTracker
	{
		/// <summary>The head's orientation in the device's frame, fed by the host.</summary>
		public static Quaternion orientation = Quaternion.identity;
		/// <summary>Set by the host on a tap.</summary>
		public static bool singleTapped;
		public static int tapSensitivity = -1;
		static Quaternion recentre = Quaternion.identity, current = Quaternion.identity;

		public static void FXSensorUpdate() => current = Quaternion.Inverse(recentre) * orientation;
		public static float FXSensorGetQuaternionX() => current.x;
		public static float FXSensorGetQuaternionY() => current.y;
		public static float FXSensorGetQuaternionZ() => current.z;
		public static float FXSensorGetQuaternionW() => current.w;
		public static bool FXSensorIsSingleTapped() => singleTapped;
		public static void FXSensorResetTap() => singleTapped = false;
		public static void FXSensorSetTapSensitivity(int level) => tapSensitivity = level;

		/// <summary>The yaw now held becomes straight ahead: the twist of the orientation about Y.</summary>
		public static void FXSensorResetYaw()
		{
			float m = Mathf.Sqrt(orientation.y * orientation.y + orientation.w * orientation.w);
			recentre = m == 0 ? Quaternion.identity : new Quaternion(0, orientation.y / m, 0, orientation.w / m);
		}

		/// <summary>The whole orientation becomes straight ahead (the fed head does not roll).</summary>
		public static void FXSensorResetYawPitch() => recentre = orientation;
	}
}

namespace net.unity.vr.fxvrsdk.vrdistortion
{
	/// <summary>The FXVR lens figures, fed by the host.</summary>
	public static class VRDistortion
	{
		public static float k0, k1, k2, distortionOffset, distortionScale, screenSizeScale, aspect;
		public static float getK0() => k0;
		public static float getK1() => k1;
		public static float getK2() => k2;
		public static float getDistortionOffset() => distortionOffset;
		public static float getDistortionScale() => distortionScale;
		public static float getScreenSizeScale() => screenSizeScale;
		public static float getAspect() => aspect;
	}
}

namespace com.zalnemex.samovr.engine
{
	/// <summary>The stereo rig's head sensor: three angles in degrees, fed by the host.</summary>
	public static class OVRSensor
	{
		public static float[] orientation = new float[3];
		public static AndroidJavaObject context;
		public static bool connected;
		public static void Init(AndroidJavaObject applicationContext) => context = applicationContext;
		public static bool RiftConnect(AndroidJavaObject intent) => connected = intent != null;
		public static float[] JniGetOrientation() => (float[])orientation.Clone();
	}
}

namespace com.unity3d.player
{
	/// <summary>The player's activity, which is an Android context.</summary>
	public static class UnityPlayer
	{
		public static readonly android.content.Context currentActivity = new android.content.Context();
	}
}

namespace android.content
{
	public class Context
	{
		readonly object intent = new object();
		public Context getApplicationContext() => this;
		public object getIntent() => intent;
	}
}
