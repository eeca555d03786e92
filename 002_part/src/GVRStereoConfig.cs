/*
 * Fills static screen, lens and distortion values shared by every instance and read by GVRFace and
 * GVREye. The private device and deviceVer fields pick the values, with version 1 by default.
 * Because this runs in Awake, the values are set before the loaded scene's Start methods read
 * them.
 */
using UnityEngine;


[System.Serializable]
	public enum DeviceType{
		GALAXYS4=0

	}

[System.Serializable]
public class GVRStereoConfig : MonoBehaviour
{
    public static bool LensCorrection = true;
  	private DeviceType device = DeviceType.GALAXYS4;
  	private int deviceVer = 1;
	// Camera params taken from device config
	public static float HResolution;
	public static float VResolution;
	public static float HScreenSize;
	public static float VScreenSize;
	public static float EyeToScreenDistance;
	public static float LensSeparationDistance;

	// Camera params that was given as static final
	public static float YFov;
	public static float Aspect;
	public static float InterpupillaryDistance;
	
	public static float LeftEyeOffset;
	public static float RightEyeOffset; 

	// Distortion parameters
	public static float DistK0;
	public static float DistK1;
	public static float DistK2;
	public static float DistK3;
	public static float DistortionScale;
	public static float LensOffsetLeft;
	public static float LensOffsetRight;

	public virtual void Awake ()
	{
	    if(device == DeviceType.GALAXYS4) {
	    	// Versions 0 and 1 give the same screen; versions outside 0 to 2 leave these values
	    	// unset.
	    	switch(deviceVer){
	    		case 0:
	    			HResolution = 1920;
	    			VResolution = 1080;
	    			HScreenSize = 0.115f; 
		       		break;
		       	case 1:
		       		HResolution = 1920;
		       		VResolution = 1080;
		       		HScreenSize = 0.115f;
		       		break;
		       	case 2:
		       		HResolution = 2560;
		       		VResolution = 1440;
		       		HScreenSize = 0.125f;
		       		break;
	       		}

	      	// Height follows from width and pixel ratio: 0.115 / (1920/1080) ≈ 0.0647 m.
	      	VScreenSize = HScreenSize / (HResolution / VResolution);
	    }

	    // Each eye gets half the width: 0.0575 / 0.0647 ≈ 0.889.
	    Aspect = HScreenSize * (0.5f) / VScreenSize;

	    switch(deviceVer){
	    	case 0:
	    		InterpupillaryDistance = 0.064f;
		    	EyeToScreenDistance = 0.041f;
		    	LensSeparationDistance = 0.062f;
		    	
		    	DistK0 = 1.0f;
		    	DistK1 = 0.06f;
		    	DistK2 = 0.07f;
		    	DistK3 = 0.0f;
		    	LensOffsetLeft = ((HScreenSize * 0.25f) - (LensSeparationDistance * 0.5f)) * 2 / HScreenSize;
		    	LensOffsetRight = -LensOffsetLeft;

		    	// Only version 0 derives the scale, from the polynomial at r = offset² +
		    	// (1/Aspect)²; versions 1 and 2 set it directly.
		    	float r = Mathf.Pow(LensOffsetLeft, 2) + Mathf.Pow(1/Aspect, 2);
		    	DistortionScale = DistK0 + DistK1 * r + DistK2 * r * r + DistK3 * r * r * r;	
	    		break;
	    	case 1:
	    		InterpupillaryDistance = 0.064f;
		    	EyeToScreenDistance = 0.041f;
		    	LensSeparationDistance = 0.062f;
	    		DistortionScale = 1.1f;

		      	DistK0 = 1.0f;
		    	DistK1 = 0.06f;
		    	DistK2 = 0.07f;
		    	DistK3 = 0.0f;

		    	// The gap between the half-screen center and the lens center, in half-screen
		    	// widths: (0.02875 − 0.031) × 2 / 0.115 ≈ −0.039.
		    	LensOffsetLeft = ((HScreenSize * 0.25f) - (LensSeparationDistance * 0.5f)) * 2 / HScreenSize;
			    LensOffsetRight = -LensOffsetLeft;	
	    		break;
	    	case 2:
	    		InterpupillaryDistance = 0.062f;
	    		EyeToScreenDistance = 0.062f;
		      	LensSeparationDistance = 0.05f;

		      	DistortionScale = 1.2f;

		      	DistK0 = 1.0f;
		    	DistK1 = 0.125f;
		    	DistK2 = 0.125f;
		    	DistK3 = 0.0f;
		    	

		    	LensOffsetLeft = ((HScreenSize * 0.25f) - (LensSeparationDistance * 0.5f)) * 2 / HScreenSize;	

		    	LensOffsetRight = -LensOffsetLeft;
	    		break;	      
	    }
	

	    // GVRFace keeps this as its unzoomed field of view.
	    YFov = 95;

  	}
  	
}
