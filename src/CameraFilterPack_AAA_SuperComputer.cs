/*
 * Applies a full-screen shader effect to the camera image, passing the component's settings and an
 * elapsed-time counter to a lazily created material on every rendered frame. The static Change*
 * fields act as a shared control channel. Start and OnValidate copy the inspector values into
 * them, and while playing, Update copies them back each frame, so code that writes the statics
 * drives every instance. The material lives until OnDisable destroys it and is rebuilt on next
 * use.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

[ExecuteInEditMode]
[AddComponentMenu("Camera Filter Pack/AAA/Super Computer")]
public class CameraFilterPack_AAA_SuperComputer : MonoBehaviour {
	#region Variables
	public Shader SCShader;
	private float TimeX = 1.0f;
	private Vector4 ScreenResolution;
	private Material SCMaterial;
	
	
	
	[Range(0f, 1f)]
	public float _AlphaHexa = 1.0f;
	#endregion
	#region Properties
	Material material
	{
		get
		{
			// Unity's null check is also true after OnDisable destroys the material, so a
			// re-enabled component builds a fresh one here.
			if(SCMaterial == null)
			{
				SCMaterial = new Material(SCShader);
				SCMaterial.hideFlags = HideFlags.HideAndDontSave;	
			}
			return SCMaterial;
		}
	}
	#endregion
	[Range(-20F, 20F)]
	public float ShapeFormula = 10f;
	
	[Range(0F,6F)]
	public float Shape = 1f;
	
	[Range(-4.0F,4.0F)]
	public float _BorderSize = 1.0f;
	
	
	public Color _BorderColor = new Color(0.0f,0.2f,1.0f,1.0f);
	public float _SpotSize = 2.5f;
	#region Variables
	public Vector2 center = new Vector2(0.0f,0.0f); 
	public float Radius = 0.77f;
	
	
	public static Color ChangeBorderColor;
	public static float ChangeBorderSize=1.0f;
	
	
	
	public static float ChangeSpotSize=2.8f;
	public static Color ChangeHexaColor;
	public static float ChangeAlphaHexa = 1.0f;
	
	public static float ChangeValue;
	public static Vector2 Changecenter;
	public static float ChangeRadius;
	#endregion
	void Start () 
	{
		Changecenter = center;
		ChangeRadius = Radius;
		ChangeValue = ShapeFormula;
		ChangeAlphaHexa = _AlphaHexa;
		ChangeBorderSize = _BorderSize;
		ChangeBorderColor = _BorderColor;
		ChangeSpotSize = _SpotSize;
		// Replaces any shader assigned in the inspector; if Find returns null, OnRenderImage falls
		// back to a plain copy.
		SCShader = Shader.Find("CameraFilterPack/AAA_Super_Computer");
		if(!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
		
	}
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture sourceTexture, RenderTexture destTexture)
	{
		
		if(SCShader != null)
		{
			// Time runs at a quarter of real speed and wraps after 100, which is about 400 seconds
			// of play; at 60 fps each frame adds about 0.004.
			TimeX+=Time.deltaTime/4f;
			if (TimeX>100)  TimeX=0;
			material.SetFloat("_TimeX", TimeX);
			material.SetFloat("_Value", ShapeFormula);
			material.SetFloat("_Value2", Shape);
			material.SetFloat("_PositionX", center.x);
			material.SetFloat("_PositionY", center.y);
			material.SetFloat("_Radius", Radius);
			material.SetFloat("_BorderSize", _BorderSize);
			material.SetColor("_BorderColor", _BorderColor);
			material.SetFloat("_AlphaHexa", _AlphaHexa);
			
			material.SetFloat("_SpotSize", _SpotSize);
			
			
			material.SetVector("_ScreenResolution", new Vector4(sourceTexture.width, sourceTexture.height,0.0f,0.0f));
			Graphics.Blit(sourceTexture, destTexture, material);
		}
		else
		{
			Graphics.Blit(sourceTexture, destTexture);
		}
	}
	
	void OnValidate()
	{
		ChangeValue = ShapeFormula;
		Changecenter = center;
		ChangeRadius = Radius;
		ChangeBorderSize = _BorderSize;
		ChangeBorderColor = _BorderColor;
		ChangeSpotSize = _SpotSize;
		ChangeAlphaHexa = _AlphaHexa;	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The statics override the fields only in play mode; in edit mode the inspector values
		// stay as set.
		if (Application.isPlaying)
		{
			ShapeFormula = ChangeValue;
			center = Changecenter;
			Radius = ChangeRadius;
			_BorderSize = ChangeBorderSize;
			_BorderColor = ChangeBorderColor;
			_SpotSize = ChangeSpotSize;
			_AlphaHexa = ChangeAlphaHexa;
		}
	}
	
	void OnDisable ()
	{
		if (SCMaterial)
		{
			DestroyImmediate(SCMaterial);
		}
		
	}
	
}
