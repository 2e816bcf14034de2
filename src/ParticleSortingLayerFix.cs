using UnityEngine;

public class ParticleSortingLayerFix : MonoBehaviour 
{
	public string sortingLayer = "Background";
	// Use this for initialization
	void Start () 
	{
		// Puts the particle renderer on a named sorting layer so it orders correctly among
		// sprites.
		particleSystem.renderer.sortingLayerName = sortingLayer;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
