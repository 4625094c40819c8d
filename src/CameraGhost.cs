/*
 * Post-process effect that copies each rendered frame through a material built from curShader,
 * passing it the outline size, the outline colour and the global ghost alpha from GameOptions.
 * Every frame it also copies the parent tk2dCamera's zoom so both cameras frame the same area.
 */
using UnityEngine;

public class CameraGhost : MonoBehaviour
{
	public Shader curShader;
	
	[Range (0.0f, 0.009f)]
	public float OutlineSize = 0.0f;
	public Color OutlineColor;
	
	private RenderTexture renderTexture;
	
	/// <summary>
	/// Created on first use from curShader. OnDisable destroys it, so the next access after
	/// re-enabling builds a fresh one.
	/// </summary>
	Material material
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
	
	private tk2dCamera tkCamera;
	private tk2dCamera parentCamera;
	
	private void Awake ()
	{
		if(!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
		
		tkCamera = GetComponent<tk2dCamera>();
		// The parent object must carry a tk2dCamera, because Update copies its ZoomFactor every
		// frame.
		parentCamera = transform.parent.GetComponent<tk2dCamera>();
	}
	
	private void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		if (curShader != null) 
		{
			material.SetFloat("_CutoutSize", OutlineSize);
			material.SetColor("_CutoutColor", OutlineColor);
			material.SetFloat("_GhostAlpha", GameOptions.GhostAlpha );
			Graphics.Blit (source, destination, material);
		}
	}
	
	void Update()
	{
		tkCamera.ZoomFactor = parentCamera.ZoomFactor;
	}
	
	private void OnDisable ()
	{
		if (curMaterial)
		{
			DestroyImmediate (curMaterial);
		}
	}
	
	
}
