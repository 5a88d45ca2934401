/*
 * Lazily finds the scene's GOManager through GetInstance and gives it an empty GameObject array on
 * first lookup.
 */
using UnityEngine;

[System.Serializable]
public class GOManager : MonoBehaviour {

	private static GOManager instance;
	private GameObject[] entityArray;

	public static GOManager GetInstance () {
		if (instance == null) {
			instance = FindObjectOfType(typeof(GOManager)) as GOManager;
			instance.Init();
		}
		return instance;
	}

	public virtual void Init () {
		entityArray = new GameObject[0];
	}

}
