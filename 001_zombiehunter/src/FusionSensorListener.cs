/*
 * Abstract component that receives orientation quaternions pushed in by a sensor reader.
 */
using UnityEngine;

public abstract class FusionSensorListener : MonoBehaviour
{
	public abstract void OnSensor(Quaternion quaternion);
}
