/*
 * Keeps per-category pools of inactive props and, while the player runs at top speed, activates
 * random pooled props at random spawn points on randomized timers. Start builds the pools under a
 * shared holder object, Update counts timers down by the game speed factor, and Spawn places one
 * prop and draws a new delay. Only categories flagged initialize, in the Inspector or via
 * initializeNumbers, take part.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpawnSettings
{
	public string name;
	public GameObject[] props;
	public int maxPropsOnPooler;
	public Transform[] pointsForSpawn;
	public float spawnMin;
	public float spawnMax;
	public bool initialize;
	[HideInInspector] public float spawnTimer;
	[HideInInspector] public Transform propsHolder;
	[HideInInspector] public List<GameObject> pooler;
}

public class SpawnController : MonoBehaviour {
	public static SpawnController instance;

	public SpawnSettings[] spawn;
	public Rigidbody2D playerBody;
	
	private Transform holder;

	public List<int> initializeNumbers = new List<int>();

	void Awake() {
		instance = this;
	}

	void Start () {
		foreach(int i in initializeNumbers){
			ActiveInitialize(i);
		}
		holder = new GameObject("Holder").transform;
		foreach(SpawnSettings s in spawn){
			s.spawnTimer = Random.Range(s.spawnMin, s.spawnMax);
			s.propsHolder = new GameObject(s.name).transform;
			s.propsHolder.SetParent(holder);
			s.pooler = new List<GameObject>();
			// Integer division fills the pool in whole rounds of every prop: 10 slots with 3 props
			// gives 3 rounds, 9 objects.
			for(int j = 0; j < s.maxPropsOnPooler / s.props.Length; j++){
				for(int c = 0; c < s.props.Length; c++){
					GameObject p = (GameObject)Instantiate(s.props[c]);
					p.transform.SetParent(s.propsHolder);
					p.SetActive(false);
					s.pooler.Add(p);
				}
			}
		}
	}
	void ActiveInitialize(int number){
		spawn[number].initialize = true;
	}

	void Update () {
		if(playerBody.velocity.x >= PlayerManage.instance.maxSpeed) {
			for(int i = 0; i < spawn.Length; i++) {
				if(spawn[i].initialize) {
					spawn[i].spawnTimer -= Time.deltaTime * PlayerManage.instance.speedFactor;
					if(spawn[i].spawnTimer < 0.1f) {
						Spawn(i);
					}
				}
			}
		}
	}
	void Spawn(int i) {
		int index = Random.Range(0, spawn[i].pooler.Count);
		// An already active pick spawns nothing, yet the timer below still resets, so a busy pool
		// skips that turn.
		if(!spawn[i].pooler[index].activeInHierarchy) {
			int point = Random.Range(0, spawn[i].pointsForSpawn.Length);
			spawn[i].pooler[index].transform.position = spawn[i].pointsForSpawn[point].position;
			spawn[i].pooler[index].transform.rotation = spawn[i].pointsForSpawn[point].rotation;
			spawn[i].pooler[index].SetActive(true);
			// Reactivates every child as well, so a reused prop appears with all its children on.
			if(spawn[i].pooler[index].transform.childCount > 0) {
				for(int child = 0 ; child < spawn[i].pooler[index].transform.childCount; child++){
					spawn[i].pooler[index].transform.GetChild(child).gameObject.SetActive(true);
				}
			}
			
		}	
		spawn[i].spawnTimer = Random.Range(spawn[i].spawnMin, spawn[i].spawnMax);
	}
}
