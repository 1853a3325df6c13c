/*
 * At scene start, spawns the Characters prefab at the index CharacterSelection saved, at the spawn
 * point.
 */
using UnityEngine;

public class CharacterSpawner : MonoBehaviour {
    public GameObject[] Characters;
    public Transform PlayerSpawnPoint;

	// Use this for initialization
	void Start () {
        Instantiate(Characters[CharacterSelection.PlayerNum], PlayerSpawnPoint.position, PlayerSpawnPoint.rotation);
	}
}
