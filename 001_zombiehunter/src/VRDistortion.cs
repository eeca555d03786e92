/*
 * Renders one eye of a stereo view into an offscreen texture, then draws it to the screen through
 * a lens-distortion shader. Start reads lens parameters from an Android Java class, shifts the
 * camera projection sideways for this eye and fills the material. Each frame, OnPreRender
 * redirects drawing into the texture and OnPostRender blits it back out.
 */
using UnityEngine;

public class VRDistortion : MonoBehaviour
{
	public Material material;

	public RenderTexture cameraTexture;

	private static AndroidJavaClass jc;

	public bool left;

	private void Start()
	{
		// The Java class is static, so both eyes share it, and it must be set before the parameter
		// getters below run.
		VRDistortion.jc = new AndroidJavaClass("net.unity.vr.fxvrsdk.vrdistortion.VRDistortion");
		this.material = new Material(Shader.Find("Custom/VRShader"));
		float offset = VRDistortion.DistortionOffset();
		float baseLine = 1f;
		// The right eye mirrors the left: an offset of 0.1 gives a lens centre x of 0.6 for the
		// left eye and 0.4 for the right.
		if (!this.left)
		{
			baseLine = 0f;
			offset *= -1f;
		}
		Vector2 lensCenter = new Vector2(0.5f + offset, 0.5f);
		Vector2 scale = new Vector2(0.5f * VRDistortion.DistortionScale(), 0.5f * VRDistortion.DistortionScale() * VRDistortion.Aspect());
		Vector2 scaleInverse = new Vector2(2f, 2f / VRDistortion.Aspect());
		// Adding 2·offset to clip-space x moves the image by 2·offset in normalized device
		// coordinates, which span 2 units, matching the offset used for the lens centre in 0–1
		// texture space.
		Matrix4x4 shift = new Matrix4x4
		{
			m00 = 1f,
			m01 = 0f,
			m02 = 0f,
			m03 = offset * 2f,
			m10 = 0f,
			m11 = 1f,
			m12 = 0f,
			m13 = 0f,
			m20 = 0f,
			m21 = 0f,
			m22 = 1f,
			m23 = 0f,
			m30 = 0f,
			m31 = 0f,
			m32 = 0f,
			m33 = 1f
		};
		base.GetComponent <Camera>().projectionMatrix = shift * base.GetComponent <Camera>().projectionMatrix;
		this.material.SetFloat("K0", VRDistortion.K0());
		this.material.SetFloat("K1", VRDistortion.K1());
		this.material.SetFloat("K2", VRDistortion.K2());
		this.material.SetVector("LensCenter", lensCenter);
		this.material.SetVector("Scale", scale);
		this.material.SetVector("ScaleInverse", scaleInverse);
		this.material.SetFloat("BaseLine", baseLine);
		this.material.SetFloat("ScreenSizeScale", VRDistortion.ScreenSizeScale());
		this.cameraTexture = new RenderTexture(1024, 1024, 16, RenderTextureFormat.RGB565);
	}

	private static float K0()
	{
		return VRDistortion.jc.CallStatic<float>("getK0", new object[0]);
	}

	private static float K1()
	{
		return VRDistortion.jc.CallStatic<float>("getK1", new object[0]);
	}

	private static float K2()
	{
		return VRDistortion.jc.CallStatic<float>("getK2", new object[0]);
	}

	private static float DistortionOffset()
	{
		return VRDistortion.jc.CallStatic<float>("getDistortionOffset", new object[0]);
	}

	private static float DistortionScale()
	{
		return VRDistortion.jc.CallStatic<float>("getDistortionScale", new object[0]);
	}

	private static float ScreenSizeScale()
	{
		return VRDistortion.jc.CallStatic<float>("getScreenSizeScale", new object[0]);
	}

	private static float Aspect()
	{
		return VRDistortion.jc.CallStatic<float>("getAspect", new object[0]);
	}

	private void OnPreRender()
	{
		Graphics.SetRenderTarget(this.cameraTexture);
		// Clears both depth and color to the camera background so the texture starts each frame
		// empty.
		GL.Clear(true, true, base.gameObject.camera.backgroundColor);
	}

	private void OnPostRender()
	{
		// A null target draws the distorted result to the screen.
		Graphics.Blit(this.cameraTexture, null, this.material);
	}

	private void OnDestroy()
	{
		// The texture and the material made in Start go with this eye.
		Object.Destroy(this.cameraTexture);
		Object.Destroy(this.material);
	}
}
