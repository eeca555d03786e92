using UnityEngine;

public class CameraScript : FusionSensorListener {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Copies the sensor orientation straight onto the camera, replacing any other rotation each
	/// time it arrives.
	/// </summary>
	public override void OnSensor(Quaternion quaternion) {
        transform.rotation = quaternion;
    }
}
