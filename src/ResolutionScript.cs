/*
 * Adjusts the object to the screen's aspect ratio when the scene starts, by multiplying the chosen
 * x scale and x position by width over height.
 */
using UnityEngine;

public class ResolutionScript : MonoBehaviour
{

	public Vector2 ValueScale;
	public Vector2 ValuePos;
	public bool isScaled;
	public float ScaleX;
	public float ScaleY;
	public bool isPosed;
	public float PosX;
	public float PosY;

	private float sizeFactor;

	private void Start () 
	{
		// The cast avoids integer division. For example, 1920×1080 gives about 1.78, whereas
		// integer division would give 1.
		sizeFactor = (float)Screen.width / Screen.height;

		if(isScaled)
		{
			Scale();
		}

		if (isPosed)
		{
			Position();
		}
	}

	private void Scale ()
	{
		// For example, ScaleX 2 on that screen gives an x scale of about 3.56. The y value is used
		// unchanged.
		ValueScale = new Vector2 (sizeFactor * ScaleX, ScaleY);
		transform.localScale = ValueScale;
	}

	private void Position ()
	{
		ValuePos = new Vector2 (sizeFactor * PosX, PosY);
		transform.position = ValuePos;
	}
}
