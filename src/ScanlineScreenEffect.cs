/*
 * Camera post effect that draws each frame through the screenBlend material, or copies it
 * unchanged when CheckResources reports no support.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
[ExecuteInEditMode]
public class ScanlineScreenEffect : PostEffectsBase 
{
	public Shader screenBlendShader;
	public Material screenBlend;
	
	public override bool CheckResources () 
	{
		CheckSupport (false);


		if (!isSupported)
			ReportAutoDisable ();
		return isSupported;
	}
	
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		if (CheckResources()==false)
		{
			Graphics.Blit (source, destination);
			return;
		}		
		
		Graphics.Blit (source, destination, screenBlend);
	}

    /// <summary>
    /// Empty overrides; Start does not call the base Start.
    /// </summary>
    public override void Start()
    {
    }

    void Update()
    {
    }
}
