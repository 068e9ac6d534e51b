/*
 * Deactivates every object that enters its trigger, which returns pooled platforms to
 * RespawnPlatform for reuse.
 */
using UnityEngine;

public class Remover : MonoBehaviour
{
	private void OnTriggerEnter2D (Collider2D other)
	{
		other.gameObject.SetActive (false);
	}
}
