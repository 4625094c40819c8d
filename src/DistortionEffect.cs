/*
 * Screen distortion effect. Each frame it blits the image through a material built from curShader,
 * fed with the normals texture that the DistortionRenderTargetCamera renders and with the X and Y
 * strengths.
 */
using UnityEngine;

public class DistortionEffect : MonoBehaviour
{
	public Shader curShader;
	public float DistortStrengthX = 45.0f;
	public float DistortStrengthY = 45.0f;
	
	public DistortionRenderTargetCamera DistortionCamera;

	private RenderTexture normalsRenderTexture;

	Material Material
	{
		get
		{
			if (curMaterial == null)
			{
				curMaterial = new Material (curShader);
			}
			
			return curMaterial;
		}
	}
	private Material curMaterial;
	
	private tk2dCamera thisCamera;

	private void Awake ()
	{
		if(!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}

		// The texture reference is read only once, so DistortionCamera's Awake must already have
		// created it.
		normalsRenderTexture = DistortionCamera.NormalsRenderTexture;
	}
	
	private void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		if (curShader != null) 
		{
			Material.SetTexture("_NormalMap", normalsRenderTexture);
			Material.SetFloat("_DistortStrengthX", DistortStrengthX);
			Material.SetFloat("_DistortStrengthY", DistortStrengthY);
			Graphics.Blit (source, destination, Material);
		}
	}

	private void OnDisable ()
	{
		if (curMaterial)
		{
			DestroyImmediate (curMaterial);
		}
	}
}
