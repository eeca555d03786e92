/*
 * Holds one eye's lens-distortion parameters as public vectors and feeds them to a shader
 * material. The constructor sets the defaults, GVRFace overwrites the lens center, scales and
 * coefficients, and GetMaterial copies all six vectors into the material that GVREye blits
 * through. Start turns the component off where image effects are unsupported.
 */
using UnityEngine;

[System.Serializable]
public class GVRDistortion : MonoBehaviour
{
  	[HideInInspector]
	public Vector2 LensCenter;
	[HideInInspector]
	public Vector2 ScreenCenter;
	[HideInInspector]
	public Vector2 Scale;
	[HideInInspector]
	public Vector2 InverseScale;
	[HideInInspector]
	public Vector4 DistortionK;
	[HideInInspector]
	public Vector4 ChromaticAberration;

	public Material material;
	public GVRDistortion()
	{
		LensCenter = new Vector2(0.5f, 0.5f);
		ScreenCenter = new Vector2(0.25f, 0.5f);
		Scale = new Vector2(1f, 1f);
		InverseScale = new Vector2(1f, 1f);
		DistortionK = new Vector4(1f, 0f, 0f, 0f);
		ChromaticAberration = new Vector4(0.996f, -0.004f, 1.014f, 0f);

    }

	public virtual void Start ()
	{
		if (!SystemInfo.supportsImageEffects)
			enabled = false;
	}

	/// <summary>
	/// Pushes all six vectors on every call, so values changed after setup still reach the shader;
	/// a null material throws here.
	/// </summary>
	public virtual Material GetMaterial ()
	{
		material.SetVector("_chromaticAberration", ChromaticAberration);
		material.SetVector("_LensCenter", LensCenter);
		material.SetVector("_ScreenCenter", ScreenCenter);
		material.SetVector("_scale", Scale);
		material.SetVector("_inverse_scale", InverseScale);
		material.SetVector("_distortionK", DistortionK);

		return material;
	}
}
