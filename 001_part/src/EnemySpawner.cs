/*
 * On server start, instantiates the enemy prefab at the spawn point's position and spawns it to
 * connected clients through NetworkServer.
 */
using UnityEngine;
using UnityEngine.Networking;

public class EnemySpawner : NetworkBehaviour {

	public GameObject enemyPrefab;
	public GameObject enemySpawnPoint;

	public override void OnStartServer () {
		var spawnEnemy = Instantiate (enemyPrefab, enemySpawnPoint.transform.position, Quaternion.identity);
		NetworkServer.Spawn (spawnEnemy);
	}
}
