/*
 * Keeps a fixed pool of inactive platform copies and turns one on at a requested point. Objects
 * return to the pool just by being deactivated, for example by Remover.
 */
using System.Collections.Generic;
using UnityEngine;

public class RespawnPlatform : MonoBehaviour 
{
	// the object
	public GameObject platform;
	
	// how much object
	public int scaleList;
	
	// pool holder
	private Transform holder;	
	
	// object pool list
	public List<GameObject> poolObj;

	private void Start () 
	{
		holder = new GameObject("RespawnPlatforms").transform;
		poolObj = new List<GameObject>();
		
		// The pool never grows after Start, so at most scaleList platforms can be active at once.
		for (int i = 0; i < scaleList; i++)
		{
			GameObject tempSpawn = (GameObject)Instantiate(platform);
			tempSpawn.transform.SetParent(holder);
			tempSpawn.SetActive(false);
			poolObj.Add (tempSpawn);  
		}
	}
	
	public void Spawn (Vector2 point)
	{
		for (int i = 0; i < poolObj.Count; i++)
		{
			// The first inactive copy found is reused. If every copy is active, Spawn does nothing
			// and no platform appears.
			if(!poolObj[i].activeInHierarchy)
			{
				poolObj[i].transform.position = point;
				poolObj[i].SetActive(true);
				break;
			}   
		}
	}	
}
