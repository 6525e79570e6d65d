/*
 * Scrolls the material's _TimeMod value by elapsed time times a rate, and Start lowers that rate
 * for four named screen atlas materials.
 */
using UnityEngine;

public class ShaderScroller : MonoBehaviour
{
	private Material CachedMaterial;
	
	private float incrementValue = 0f;
	private float deltaMod = 0.1f;
	
	private void Start()
	{
		CachedMaterial = gameObject.renderer.material;
		
		// different layout in these screens
		if(CachedMaterial.name == "CMDAtlas_Screens (Instance)")
			deltaMod = 0.005f;
		
		if(CachedMaterial.name == "LABAtlas_Screens (Instance)")
			deltaMod = 0.005f;
		
		if(CachedMaterial.name == "PROAtlas_Screens (Instance)")
			deltaMod = 0.005f;
		
		if(CachedMaterial.name == "TESTAtlas_Screens (Instance)")
			deltaMod = 0.005f;
	}
	
	private void Update()
	{
		if(CachedMaterial != null && CachedMaterial.HasProperty("_TimeMod"))
		{
			incrementValue += Time.deltaTime * deltaMod;
			
			// This wraps the value into 0..1, so at the default rate of 0.1 a full cycle takes 10
			// seconds.
			incrementValue %= 1.0f;
			
			CachedMaterial.SetFloat("_TimeMod", incrementValue);
		}
	}
}
