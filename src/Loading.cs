using UnityEngine;

public class Loading : MonoBehaviour
{
	public int level;

	// Starts disabled; TimerLoading enables it after its delay.
	private void Start ()
	{
		Application.LoadLevel (level);
	}
}
