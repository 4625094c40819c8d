/*
 * Renders this camera into a screen-sized RenderTexture, exposed as NormalsRenderTexture, and
 * copies the main camera's zoom every frame.
 */
using UnityEngine;

public class DistortionRenderTargetCamera : MonoBehaviour 
{
	private tk2dCamera parentCamera;
	private tk2dCamera tkCamera;
	
	private RenderTexture renderTexture;
	public RenderTexture NormalsRenderTexture
	{
		get
		{
			return renderTexture;
		}
	}

	void Start()
	{

	}
	
	private void Awake ()
	{
		// Created before the image-effect support check, so the property returns a texture even
		// when this component disables itself.
		renderTexture = new RenderTexture( Screen.width, Screen.height, -1 );

		if(!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
		
		tkCamera = GetComponent<tk2dCamera>();
		tkCamera.camera.targetTexture = renderTexture;

		parentCamera = 	Camera.main.GetComponent<tk2dCamera>();
	}

	void Update()
	{
		tkCamera.ZoomFactor = parentCamera.ZoomFactor;
	}

	// The texture goes with the camera that made it.
	void OnDestroy()
	{
		Destroy(renderTexture);
	}
}
