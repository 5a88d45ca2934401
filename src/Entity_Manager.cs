/*
 * Pools GameObjects by prefab name in three parallel arrays. Spawn reuses an inactive entry with
 * the same name, or instantiates a new one and appends it. Despawn deactivates an entry and parks
 * it at the origin for reuse. A second pair of parallel arrays queues timed despawns, and Update
 * drains the entries whose time has passed each frame. Callers reach the single instance through
 * GetInstance, which also runs Init on first use.
 */
using UnityEngine;

[System.Serializable]
public class Entity_Manager : MonoBehaviour {

	private static Entity_Manager instance;
	/// <summary>
	/// Index i across identifierArray, usedArray and entityArray describes one pooled object: its
	/// prefab name, whether it is handed out, and the instance itself.
	/// </summary>
	private string[] identifierArray;
	private bool[] usedArray;
	private GameObject[] entityArray;
	/// <summary>
	/// Timed despawn queue, where despawnTimes[i] is the absolute Time.time at which
	/// despawnArray[i] becomes due.
	/// </summary>
	private GameObject[] despawnArray;
	private float[] despawnTimes;

	public static Entity_Manager GetInstance () {
		if (instance == null) {
			instance = FindObjectOfType(typeof(Entity_Manager)) as Entity_Manager;
			instance.Init();
		}
		return instance;
	}

	/// <summary>
	/// Destroys every pooled instance and empties all five arrays. Any queued despawns are
	/// discarded without running.
	/// </summary>
	public virtual void ResetManager () {
		for (int i = 0; i < entityArray.Length; i++) {
			Destroy(entityArray[i]);
		}
		identifierArray = new string[0];
		usedArray = new bool[0];
		entityArray = new GameObject[0];
		despawnArray = new GameObject[0];
		despawnTimes = new float[0];
	}

	public virtual void Update () {
		if ((despawnTimes == null) || (despawnTimes.Length == 0)) {
			return;
		}
		var count = 0;
		for (int i = 0; i < despawnTimes.Length; i++) {
			// The first pass counts due entries so the new arrays can be sized exactly. A due
			// entry whose object is null is kept rather than counted. Example: times [1, 5] at
			// Time.time 2 give a count of 1, a kept queue holding only the 5 entry, and one object
			// to despawn.
			if (!(despawnTimes[i] > Time.time) && (despawnArray[i] != null)) {
				count++;
			}
		}
		var newDespawnArray = new GameObject[despawnArray.Length - count];
		var newDespawnTimesArray = new float[despawnTimes.Length - count];
		var prepareDespawnArray = new GameObject[count];
		count = 0;
		var despawnCount = 0;
		for (int i = 0; i < despawnTimes.Length; i++) {
			if (!(despawnTimes[i] > Time.time) && (despawnArray[i] != null)) {
				prepareDespawnArray[despawnCount] = despawnArray[i];
				despawnCount++;
			}
			else {
				newDespawnArray[count] = despawnArray[i];
				newDespawnTimesArray[count] = despawnTimes[i];
				count++;
			}
		}
		// The queue is replaced before despawning, so the Despawn calls below no longer find the
		// removed entries in despawnArray.
		despawnArray = newDespawnArray;
		despawnTimes = newDespawnTimesArray;
		for (int i = 0; i < prepareDespawnArray.Length; i++) {
			Despawn(prepareDespawnArray[i]);
		}
	}

	public virtual void Init () {
		identifierArray = new string[0];
		usedArray = new bool[0];
		entityArray = new GameObject[0];
		despawnArray = new GameObject[0];
		despawnTimes = new float[0];
	}

	public GameObject Spawn (GameObject prefabObject, Vector3 position, Quaternion rotation) {
		for (int i = 0; i < identifierArray.Length; i++) {
			// Matching uses the prefab's name and considers only free entries whose object has not
			// been destroyed; the first match wins.
			if (identifierArray[i].Equals(prefabObject.name) && !usedArray[i] && entityArray[i] != null) {
				entityArray[i].transform.position = position;
				entityArray[i].transform.rotation = rotation;
				entityArray[i].SetActiveRecursively(true);
				usedArray[i] = true;
				return entityArray[i];
			}
		}
		// When no free entry exists, every array is copied into one that is a slot longer, so each
		// new instance costs time linear in the pool size.
		var tempIdentifierArray = new string[identifierArray.Length + 1];
		var tempUsedArray = new bool[usedArray.Length + 1];
		var tempEntityArray = new GameObject[entityArray.Length + 1];
		for (int i = 0; i < identifierArray.Length; i++) {
			tempIdentifierArray[i] = identifierArray[i];
			tempUsedArray[i] = usedArray[i];
			tempEntityArray[i] = entityArray[i];
		}
		tempIdentifierArray[identifierArray.Length] = prefabObject.name;
		tempUsedArray[usedArray.Length] = true;
		tempEntityArray[entityArray.Length] = (GameObject) Instantiate(prefabObject, position, rotation);
		identifierArray = tempIdentifierArray;
		usedArray = tempUsedArray;
		entityArray = tempEntityArray;
		return entityArray[entityArray.Length - 1];
	}

	public void Despawn (GameObject entity) {
		for (int i = 0; i < entityArray.Length; i++) {
			if (entityArray[i] == entity) {
				entityArray[i].SetActiveRecursively(false);
				entityArray[i].transform.position = Vector3.zero;
				usedArray[i] = false;
			}
		}
		// If the entity is also waiting in the timed queue, its due time moves to now, and Update
		// then passes it to Despawn a second time.
		for (int i = 0; i < despawnArray.Length; i++) {
			if (despawnArray[i] == entity) {
				despawnTimes[i] = Time.time;
			}
		}
	}

	/// <summary>
	/// Appends without checking for an existing entry, so the same object can be queued more than
	/// once. The time argument is seconds from now.
	/// </summary>
	public void Despawn (GameObject entity, float time) {
		var tempDespawnArray = new GameObject[despawnArray.Length + 1];
		var tempDespawnTimes = new float[despawnTimes.Length + 1];
		for (int i = 0; i < despawnArray.Length; i++) {
			tempDespawnArray[i] = despawnArray[i];
			tempDespawnTimes[i] = despawnTimes[i];
		}
		tempDespawnArray[despawnArray.Length] = entity;
		tempDespawnTimes[despawnTimes.Length] = time + Time.time;
		despawnArray = tempDespawnArray;
		despawnTimes = tempDespawnTimes;
	}

	public void DespawnGroup (string tag) {
		// Entries that are already inactive but carry the tag are despawned again as well.
		for (int i = 0; i < entityArray.Length; i++) {
			if (entityArray[i] != null && entityArray[i].tag.Equals(tag)) {
				Despawn(entityArray[i]);
			}
		}
	}

}
