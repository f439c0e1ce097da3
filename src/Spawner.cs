using UnityEngine;

public class Spawner : MonoBehaviour {
	public EnemyManager enemyManager;
	public ItemMaker itemMaker;
	public Transform[] spawnPoint;
	public float delay = 2;
	// Every boxEvery spawns a crate drops too.
	public int boxEvery = 3;

	private float time;
	private int count;

	void Update () {
		time += Time.deltaTime;
		if(time < delay) return;
		time = 0;
		// Zombie 0 or survivor 1, at one of the spawn points.
		enemyManager.Use(spawnPoint[Random.Range(0, spawnPoint.Length)].position, Random.Range(0, 2));
		count++;
		if(count % boxEvery == 0)
			itemMaker.Use(spawnPoint[Random.Range(0, spawnPoint.Length)].position);
	}
}
