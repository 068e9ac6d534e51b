using UnityEngine;

public class ParticlesSortingLayer : MonoBehaviour 
{
	public string sortingLayerName;								// The name of the sorting layer the particles should be placed in.
	public int sortingLayerId;


	private void Start ()
	{ 
		// With a particle system only the layer name is applied; sortingLayerId is used as the
		// sorting order only on a plain renderer.
		if(particleSystem != null)
		{
			particleSystem.renderer.sortingLayerName = sortingLayerName;	// Set the sorting layer of the particle system.
		}
		else
		{
			renderer.sortingLayerName = sortingLayerName;
			renderer.sortingOrder = sortingLayerId;
		}



	}
}
