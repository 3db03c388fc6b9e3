/*
 * Spawns enemies that cross the screen, with each kind on its own endless coroutine. Start turns
 * the game's difficulty string into a multiplier, scales each kind's base interval by it and rolls
 * five spawn heights, then Spawn launches the five coroutines. Each loop waits its interval,
 * creates one enemy with a fixed velocity, and shortens that interval by one unit until it reaches
 * a per-kind floor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnEnemies : MonoBehaviour
{
	public Transform spawnPosBottomY;
	public Transform spawnPosTopY;
	public Transform tankSpawnPos;
	public Rigidbody2D enemy;
	public Rigidbody2D enemy2;
	public Rigidbody2D big_helicopter;
	public Rigidbody2D helicopter;
	public Rigidbody2D enemyTank;
	float spawnCounterPointForPlane;
	float spawnCounterPointForPlane2;
	float spawnCounterPointForHelicopter;
	float spawnCounterPointForBigHelicopter;
	float spawnCounterPointForEnemyTank;
	/// <summary>
	/// Multiplier on every spawn interval, so "low" (2.0) spawns half as often as "high" (1.0).
	/// </summary>
	float levelDifficulty;
	/// <summary>
	/// Five lane heights, rolled once and reused by both plane kinds and the small helicopter for
	/// the whole run.
	/// </summary>
	float[] yPos = new float[5];

	void Start()
	{
		switch(GameManager.difficultyLevel)
		{
			case "low":
				levelDifficulty = 2.0f;
				break;
			case "high":
				levelDifficulty = 1.0f;
				break;
			case "extreme":
				levelDifficulty = 0.7f;
				break;
		}

		// Intervals count sixtieths of a second, so on "high" a plane first waits 100/60, about
		// 1.67 s.
		spawnCounterPointForPlane = 100.0f*  levelDifficulty;
		spawnCounterPointForPlane2 = 150.0f* levelDifficulty;
		spawnCounterPointForHelicopter = 250.0f* levelDifficulty;
		spawnCounterPointForBigHelicopter = 400.0f*levelDifficulty;
		spawnCounterPointForEnemyTank = 200.0f*levelDifficulty;

		for (int i = 0; i < yPos.Length; i++)
		{
			yPos [i] = Random.Range (spawnPosBottomY.position.y, spawnPosTopY.position.y);
		}

		Spawn ();
	}

	void Spawn()
	{
		StartCoroutine (SpawnPlane1Coroutine());
		StartCoroutine(SpawnPlane2Coroutine());
		StartCoroutine(SpawnHelicopterCoroutine());
		StartCoroutine(SpawnEnemyTankCoroutine());
		StartCoroutine(SpawnBigHelicopterCoroutine());
	}

	IEnumerator SpawnPlane1Coroutine()
	{
		while (true)
		{
			// The field is read on every pass, so the decrement below shortens the next wait.
			yield return new WaitForSeconds(spawnCounterPointForPlane / 60.0f);
			SpawnEnemy ();
			// The floor is 60 units, one second; on "extreme" the starting 70 reaches it after ten
			// spawns.
			if (spawnCounterPointForPlane > 60.0f)
				spawnCounterPointForPlane--;
		}
	}

	IEnumerator SpawnPlane2Coroutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(spawnCounterPointForPlane2 / 60.0f);
			SpawnEnemy2 ();
			if (spawnCounterPointForPlane2 > 60.0f)
				spawnCounterPointForPlane2--;
		}
	}

	IEnumerator SpawnHelicopterCoroutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(spawnCounterPointForHelicopter / 60.0f);
			SpawnHelicopter ();
			if (spawnCounterPointForHelicopter > 90.0f)
				spawnCounterPointForHelicopter--;
		}
	}

	IEnumerator SpawnEnemyTankCoroutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(spawnCounterPointForEnemyTank / 60.0f);
			SpawnEnemyTank ();
			// On "extreme" the tank starts at 140, already below its floor of 150, so its interval
			// never shrinks.
			if (spawnCounterPointForEnemyTank > 150.0f)
				spawnCounterPointForEnemyTank--;
		}
	}

	IEnumerator SpawnBigHelicopterCoroutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(spawnCounterPointForBigHelicopter / 60.0f);
			SpawnBigHelicopter ();
			if (spawnCounterPointForBigHelicopter > 90.0f)
				spawnCounterPointForBigHelicopter--;
		}
	}

	void SpawnEnemy()
	{
		
		// Integer Random.Range excludes the upper bound, so lanes 0 to 4 are chosen.
		int yPosition = Random.Range (0, yPos.Length);
		// Enters at the bottom marker's x on a random lane, takes the top marker's rotation and
		// moves left at 10 units per second.
		Rigidbody2D enemyCopy = Instantiate (enemy, new Vector2(spawnPosBottomY.position.x, yPos[yPosition]), spawnPosTopY.rotation);
		enemyCopy.velocity = new Vector2 (-10.0f, 0);
	}

	void SpawnEnemy2()
	{
		int yPosition = Random.Range (0, yPos.Length);
		Rigidbody2D enemyCopy = Instantiate (enemy2, new Vector2(spawnPosBottomY.position.x, yPos[yPosition]), spawnPosTopY.rotation);
		enemyCopy.velocity = new Vector2 (-10.0f, 0);
	}

	void SpawnHelicopter()
	{
		int yPosition = Random.Range (0, yPos.Length);
		Rigidbody2D helicopterCopy = Instantiate (helicopter, new Vector2(spawnPosBottomY.position.x, yPos[yPosition]), spawnPosTopY.rotation);
		helicopterCopy.velocity = new Vector2 (-7, 0);
	}

	void SpawnBigHelicopter()
	{
		// The big helicopter always enters midway between the two marker heights rather than on a
		// lane.
		Rigidbody2D big_helicopterCopy = Instantiate (big_helicopter, new Vector2(spawnPosBottomY.position.x, (spawnPosBottomY.position.y + spawnPosTopY.position.y)/2.0f), spawnPosTopY.rotation);
		big_helicopterCopy.velocity = new Vector2 (-7, 0);
	}

	void SpawnEnemyTank()
	{
		// Tanks appear 2 units below their marker and move right, opposite to the aircraft.
		Rigidbody2D enemyTankCopy = Instantiate (enemyTank, new Vector2(tankSpawnPos.position.x, tankSpawnPos.position.y - 2.0f), spawnPosTopY.rotation);
		enemyTankCopy.velocity = new Vector2 (10, 0);
	}
}
