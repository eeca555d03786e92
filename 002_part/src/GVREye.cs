using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Camera))]
public class GVREye : MonoBehaviour
{
	private Component Face;
  	private RenderTexture CameraTexture;
  	private Quaternion orientation;
	private Material material;
  	public GVRDistortion distortion_script;

  	public int RenderTextureWidth;
	public int RenderTextureHeight;

	/// <summary>
	/// Renders the eye into an offscreen texture, then blits it to the screen through the
	/// distortion material.
	/// </summary>
	public virtual void Start ()
	{
		// Create the render texture for rendering the scene before distortion
		CameraTexture = new RenderTexture(RenderTextureWidth, RenderTextureHeight, 24, RenderTextureFormat.RGB565);

		Debug.Log("Anti : " + CameraTexture.antiAliasing);
		// Get the distortion shader wtihin the camera (This script's own camera)
		distortion_script = (GVRDistortion)GetComponent("GVRDistortion");


	}

	public virtual void Update ()
	{

	}

	public virtual void OnPreCull ()
	{

	}

	public virtual void OnPreRender ()
	{
		// Set the render target for nondistorted camera 
		Graphics.SetRenderTarget(CameraTexture);
		// Clears colour and depth on the texture, not the screen, because the target was just
		// switched.
		GL.Clear(true, true, gameObject.camera.backgroundColor);
	}

	public virtual void OnPostRender ()
	{
		//Distortion Applied
		// Set the material for the distortion 
		if (GVRStereoConfig.LensCorrection)
			material = distortion_script.GetMaterial();

		if (material != null)
			Graphics.Blit(CameraTexture, null, material);
	}

	public virtual void OnDestroy ()
	{
		// The render texture made in Start goes with this eye.
		Destroy(CameraTexture);
	}
}
