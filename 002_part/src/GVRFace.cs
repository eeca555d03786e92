using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GVRSensor))]
public class GVRFace : MonoBehaviour
{
  	/// <summary>
  	/// Both eyes are found by child camera name. Without both, Start and Update bail out before
  	/// touching EyeCenter.
  	/// </summary>
  	private Camera LeftEye;
	private Camera RightEye;
    private Transform EyeCenter;

    public Vector3 ManualHeadRotationForEditorInDeg = Vector3.zero;

    public bool UseRealScale = true;
    public bool NoIPD = false;

	//drawing ver
	public bool fovZoom = false;
	private bool fovChange = false;
	private float fovOri = 0f;
	public float zoomFov = 3;


    private Vector3 LeftEyePosition = new Vector3(0,0,0);
    private Vector3 RightEyePosition = new Vector3(0,0,0);

    /*array of Vector3 store original orientation from gyro
     * Vector3 = (pitch,yaw,roll)
     */
    private UnityScript.Lang.Array OrientationFilter = new UnityScript.Lang.Array();

    private Vector3 raw_rotate;

    private GVRSensor sensor;

    public virtual void Start ()
    {
        // Keeps the screen from dimming while the phone sits in the viewer.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Camera[] stereoEyes = gameObject.GetComponentsInChildren<Camera>();
        foreach (Camera eye in stereoEyes)
        {
            if (eye.name == "LeftEye") 
              	LeftEye = eye;
            if (eye.name == "RightEye")
              	RightEye = eye;
        }

        if (LeftEye == null || RightEye == null)
        {
            Debug.LogWarning("Eye not set");
			return;
        }



        EyeCenter = transform.Find("EyeCenter");
        SetEyeParameters(LeftEye, GVRStereoConfig.LensOffsetLeft);
        SetEyeParameters(RightEye, GVRStereoConfig.LensOffsetRight);
        // Half the IPD each side. With 0.064 that gives -0.032 and +0.032.
        LeftEyePosition.x = (-GVRStereoConfig.InterpupillaryDistance) * 0.5f;
        RightEyePosition.x = GVRStereoConfig.InterpupillaryDistance * 0.5f;

		sensor = (GVRSensor)gameObject.GetComponent(typeof(GVRSensor));
		if (sensor == null)
			Debug.LogWarning("Cannot find sensor in GVRFace:Start");
		// The configured FOV is kept so FovZoom can restore it when zoom is off.
		fovOri = GVRStereoConfig.YFov;
		
    }
	public virtual void Update ()
	{
    	if (LeftEye == null || RightEye == null)
    	{
    	    Debug.LogWarning("Eye not set");
			return;
		}
    	
    	//modifying fov value of stereo eye for zooming
		FovZoom (fovZoom);
		

    	Vector3 LeftEyeTemp = LeftEyePosition;
    	Vector3 RightEyeTemp = RightEyePosition;

    	if (UseRealScale)
    	{
			// Dividing by the world scale keeps eye separation in world metres. A parent scaled by
			// 2 halves the local offset. A zero scale axis gives an infinite position.
			LeftEyeTemp.Scale(new Vector3(1/transform.lossyScale.x,1/transform.lossyScale.y,1/transform.lossyScale.z));
			RightEyeTemp.Scale(new Vector3(1/transform.lossyScale.x,1/transform.lossyScale.y,1/transform.lossyScale.z));
    	}

		// NoIPD is applied after scaling, so both eyes sit at the centre regardless of
		// UseRealScale.
		if (NoIPD)
		{
      		LeftEyeTemp = Vector3.zero;

      		RightEyeTemp = Vector3.zero;
		}

    	EyeCenter.localRotation = GetSensorDirection();

    	UpdateEyeTransform(LeftEye, LeftEyeTemp);
    	UpdateEyeTransform(RightEye, RightEyeTemp);
    }


    public virtual Quaternion GetSensorDirection ()
    {
		Quaternion Headpose = Application.platform == RuntimePlatform.WindowsEditor ? Quaternion.identity : sensor.GetOrientation();
		Quaternion FacePose = Headpose;
		
		// In the Windows editor, the inspector angle replaces the sensor pose. The sensor, which
		// is reached only on the phone, is not queried there; elsewhere it is read once a frame.
		if (Application.platform == RuntimePlatform.WindowsEditor)
    	{
			// EulerAngles takes radians, hence the conversion from the degree field.
			FacePose = Quaternion.EulerAngles(ManualHeadRotationForEditorInDeg*Mathf.Deg2Rad);
		}
		Quaternion quat = new Quaternion();
		quat.SetLookRotation(Vector3.forward);
		return FacePose * quat;
    }
    /// <summary>
	/// Updates the eye transform.
	/// </summary>
	/// <param name="eye">Eye.</param>
	/// <param name="pos">Position.</param>
	public virtual void UpdateEyeTransform (Camera eye,Vector3 pos)
	{
    	eye.transform.localPosition = pos;
	}


    /// <summary>
	/// Sets the eye parameters (fov, aspect and perspective offset)
	/// </summary>
	/// <param name="eye">left or right Camera object</param>
	/// <param name="projectionOffset">the eye projection offset</param>
	public virtual void SetEyeParameters (Camera eye,float projectionOffset)
	{
    	eye.fov = GVRStereoConfig.YFov;
    	eye.aspect = GVRStereoConfig.Aspect;

    	GVRDistortion distortion = (GVRDistortion)eye.GetComponent("GVRDistortion");
    	distortion.LensCenter.x = 0.5f + projectionOffset;
    	distortion.LensCenter.y = 0.5f;

    	SetEyeDistortion(distortion);

    	// The built-in projection is reset before the offset is applied. Otherwise repeated calls
    	// from FovZoom would stack the shift every frame.
    	eye.ResetProjectionMatrix();

    	Matrix4x4 correctProjection = Matrix4x4.identity;

    	// Column 3 adds a horizontal shift in clip space so each eye's image is centred on its
    	// lens.
    	correctProjection.SetColumn(3, new Vector4(projectionOffset, 0, 0, 1));

    	eye.projectionMatrix = correctProjection * eye.projectionMatrix;
	}

	/// <summary>
	/// Sets the eye distortions
	/// </summary>
	/// <param name="DistortionScript">left or right GVRDistortion object</param>
	public virtual void SetEyeDistortion (GVRDistortion DistortionScript)
	{
		float aspect = GVRStereoConfig.Aspect;
		// Scale shrinks by the distortion scale so the corrected image fits. With 1.1 and aspect
		// 0.889, Scale is (0.4545, 0.404).
		float r = 1 / GVRStereoConfig.DistortionScale;

		DistortionScript.Scale.x = (0.5f * r);
		DistortionScript.Scale.y = (0.5f * r) * aspect;

    	// InverseScale maps back out. With aspect 0.889, y is 2.25.
    	DistortionScript.InverseScale.x = 2;
		DistortionScript.InverseScale.y = 2/aspect;

    	DistortionScript.DistortionK.x = GVRStereoConfig.DistK0;
    	DistortionScript.DistortionK.y = GVRStereoConfig.DistK1;
    	DistortionScript.DistortionK.z = GVRStereoConfig.DistK2;

	}

	//IPD function
	public virtual void IPDEnable ()
	{
		Debug.Log("Ipd enabled!");
		NoIPD = false;
	}

	public virtual void IPDDisable ()
	{
		Debug.Log("Ipd disabled!");
		NoIPD = true;
	}
	//zoom function
	public virtual void FovZoom (bool zoom)
	{
		// Both branches write the shared static YFov. Every GVRFace and anything reading
		// GVRStereoConfig sees the change.
		if (zoom == true){
			GVRStereoConfig.YFov = zoomFov;
			SetEyeParameters(LeftEye, GVRStereoConfig.LensOffsetLeft);  
			SetEyeParameters(RightEye, GVRStereoConfig.LensOffsetRight);
		  
			LeftEyePosition.x = (-GVRStereoConfig.InterpupillaryDistance) * 0.5f;
			RightEyePosition.x = GVRStereoConfig.InterpupillaryDistance * 0.5f;
		}
		else {
			GVRStereoConfig.YFov = fovOri;
			SetEyeParameters(LeftEye, GVRStereoConfig.LensOffsetLeft);  
			SetEyeParameters(RightEye, GVRStereoConfig.LensOffsetRight);
		  
			LeftEyePosition.x = (-GVRStereoConfig.InterpupillaryDistance) * 0.5f;
			RightEyePosition.x = GVRStereoConfig.InterpupillaryDistance * 0.5f;
		}
	}
}
