/*
 * Makes the camera follow the hero horizontally, keeping the x gap they had at start.
 */
using UnityEngine;

public class MoveCam : MonoBehaviour
{
	public Transform hero;



	private Transform myTransform;
	private Vector3 offset;
	private Vector3 targetCamPos;

	private void Awake ()
	{
		myTransform = transform;
		
	}

	private void Start ()
	{
		// The gap is measured once, so the camera and hero must already be placed in the scene
		// before Start. For example, camera x 3 and hero x 0 give an offset of 3.
		offset = myTransform.position - hero.position;
	}

	private void Update ()
	{
		targetCamPos = hero.position + offset;

		// Only x follows the hero, so hero x 10 puts the camera at 13. Y is pinned to 0 and z to
		// -10, so jumps never move the view.
		myTransform.position = new Vector3 (targetCamPos.x, 0, -10f);
	}

}
