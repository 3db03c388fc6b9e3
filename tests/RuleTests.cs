/*
 * Pins the numbers behind the player-facing jobs: unlock thresholds, health bar bands, enemy
 * timing and missile speed per level, score list length, when the music setting is saved, gun rate
 * and hit values. Most tests begin with StartAt and a level name, then set static fields or place
 * prefabs by hand before stepping with Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Game {

	[Fact]
	public void EachTankOpensAtItsStepOfTwoThousand () {
		// A best of 4000 opens tank 3 but not 4, matching one tank per 2000 after the first.
		Launch (4000);
		string screen = Run ("click Tanks");
		Assert.Contains ("button 3\n", screen);
		Assert.Contains ("button 4 (locked)", screen);
	}

	[Fact]
	public void TheHealthBarCapsAtItsMaximumAndTurnsYellowAboveTwentyAndRedBelow () {
		StartAt ("low");
		// 61 is the lowest green, 60 down to 21 yellow, 20 red, and 150 is capped to 100.
		foreach (var (health, shown) in new[] { (61, "61 green"), (60, "60 yellow"), (21, "21 yellow"), (20, "20 red"), (150, "100 green") }) {
			VehicalScript.currentHealth = health;
			Assert.Contains ("slider Health: " + shown + "\n", Run ("step"));
		}
	}

	[Fact]
	public void EnemiesComeSoonerOnHarderLevelsAndEveryStepOnAnUnknownOne () {
		foreach (var (level, steps) in new[] { ("low", 167), ("high", 84), ("extreme", 59), ("medium", 1) }) {
			Assert.Equal (steps, StepsUntil (StartAt (level), "FighterPlane(Clone)"));
		}
	}

	[Fact]
	public void EnemiesFireSoonerAndFasterOnHarderLevels () {
		foreach (var (level, steps, speed) in new[] { ("low", 1, 1f), ("high", 6, 1.5f), ("extreme", 26, 2f), ("medium", 31, 0f) }) {
			StartAt (level);
			var spawner = Spawner ();
			// With the spawner off, the hand-placed plane is the only shooter.
			spawner.gameObject.SetActive (false);
			Object.Instantiate (spawner.enemy, new Vector2 (0, 20), Quaternion.identity);
			Assert.Equal (steps, StepsUntil (Run ("step"), "FighterPlane_1(Clone)"));
			Run ("step");
			// -30 times the level's factor: -30 on low, -45 on high, -60 on extreme, 0 on medium.
			Assert.Equal (-30 * speed, Engine.All<EnemyMissile> ().First ().GetComponent<Rigidbody2D> ().velocity.x);
		}
	}

	[Fact]
	public void TheScoreListShowsTheThirtyBestHighestFirst () {
		// 7 and 36 share no factor, so i*7 % 36 for i from 35 to 1 yields 1 to 35 once each,
		// shuffled (i=5 gives 35, i=6 gives 6); the best thirty are 35 down to 6.
		Launch (Enumerable.Range (1, 35).Reverse ().Select (i => i * 7 % 36).ToArray ());
		string screen = Run ("click Scores");
		Assert.Contains ("text Scores: " + string.Join (" ", Enumerable.Range (6, 30).Reverse ()) + "\n", screen);
		Assert.Contains ("text Ranks: " + string.Join (" ", Enumerable.Range (1, 30)) + "\n", screen);
	}

	[Fact]
	public void TheMusicSettingIsSavedOnLeavingTheMenuAndReadAtTheNextLaunch () {
		Launch ();
		// Leaving for Credits stores the setting: SoundPref 1 means off.
		Assert.Contains ("music stopped", Run ("click Settings", "click Music", "click Credits"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundPref"));
		Assert.Contains ("text MusicText: Music: Off", Launch ());
		Run ("click Settings", "click Music", "click Scores");
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundPref"));
		Assert.Contains ("text MusicText: Music: On", Launch ());
	}

	[Fact]
	public void EachGameOverSavesItsScoreOnceAndABestScoreOpensTheNextTank () {
		StartAt ("low");
		GameManager.scoreInt = 2000;
		VehicalScript.currentHealth = 0;
		Assert.Contains ("text GameOverScore: Score: 2000", Run ("step", "step 20"));
		Run ("click Restart", "click Ready");
		VehicalScript.currentHealth = 0;
		Assert.Contains ("text GameOverScore: Score: 0", Run ("step", "step 20"));
		// Two game overs, each followed by 20 more steps, leave exactly two entries in play order.
		Assert.Equal (new[] { 2000, 0 }, PlayerPrefsX.GetIntArray ("scoreDataArray"));
		Assert.Contains ("text BestScore: 2000", Run ("click Quit"));
		Assert.Contains ("button 2\n", Run ("click Tanks"));
	}

	[Fact]
	public void TheGunFiresEveryNinthStepAndNotAfterGameOver () {
		StartAt ("low");
		Run ("touch 100 500");
		int shots = 0, since = 0;
		for (int n = 0; n < 30; n++, since++) {
			int seen = Count (Run ("step"), "body PlayerMissile(Clone)");
			if (seen > shots) {
				// since counts steps after the last new missile, so each later shot must come
				// exactly 9 steps on; 30 steps hold three.
				Assert.True (shots == 0 || since == 9);
				shots = seen;
				since = 0;
			}
		}
		Assert.Equal (3, shots);
		VehicalScript.currentHealth = 1;
		// At (-20, 0) the enemy tank hits the player, and its 12 damage ends health 1 within two
		// steps.
		Object.Instantiate (Spawner ().enemyTank, new Vector2 (-20, 0), Quaternion.identity);
		Assert.Contains ("GameOverScore", Run ("step 2"));
		// No missile is added while fire stays held after game over.
		Assert.Equal (shots, Count (Run ("step 30"), "body PlayerMissile(Clone)"));
	}

	[Fact]
	public void EnemiesPassThroughEachOtherAndLeaveAtTheBounds () {
		StartAt ("low");
		Object.Instantiate (Spawner ().enemy, new Vector2 (0, 10), Quaternion.identity);
		Object.Instantiate (Spawner ().enemyTank, new Vector2 (0, 10), Quaternion.identity);
		string screen = Run ("step 3");
		Assert.Contains ("body FighterPlane(Clone)", screen);
		Assert.Contains ("body EnemyTank(Clone)", screen);
		Assert.DoesNotContain ("body FighterPlane(Clone)", Run ("step 100"));
	}

	[Fact]
	public void HitsGiveAndTakeHealthByKindAndExplodeForFourSteps () {
		// On extreme no enemy fires in its first steps.
		StartAt ("extreme");
		var spawner = Spawner ();
		spawner.gameObject.SetActive (false);
		var missile = Engine.All<GunController> ().First ().missile;
		// Each tuple is prefab, health and score gained when a player missile destroys it, and
		// damage dealt when it hits the tank.
		var kinds = new[] {
			(spawner.enemy, 5, 10), (spawner.enemy2, 6, 12), (spawner.helicopter, 4, 8), (spawner.big_helicopter, 7, 14), (spawner.enemyTank, 6, 12),
			(spawner.enemy.GetComponent<EnemyScript> ().enemyMissile, 3, 5), (spawner.helicopter.GetComponent<EnemyScript> ().enemyMissile, 3, 5),
			(spawner.enemyTank.GetComponent<EnemyTank> ().enemyMissile, 3, 5) };
		foreach (var (enemy, gain, damage) in kinds) {
			VehicalScript.currentHealth = 50;
			Object.Instantiate (enemy, new Vector2 (-20, 0), Quaternion.identity);
			Assert.DoesNotContain ("body " + enemy.gameObject.name, Run ("step"));
			Assert.Equal (50 - damage, VehicalScript.currentHealth);
			Object.Instantiate (enemy, new Vector2 (0, 15), Quaternion.identity);
			// A missile just left of the enemy at (0, 15) destroys it next step; for a
			// FighterPlane health goes 50 to 40 on the hit above, then 45.
			Object.Instantiate (missile, new Vector2 (-1, 15), Quaternion.identity);
			int score = GameManager.scoreInt;
			Run ("step");
			Assert.Equal (50 - damage + gain, VehicalScript.currentHealth);
			Assert.Equal (score + gain, GameManager.scoreInt);
			Assert.Contains ("body Explosion(Clone)", Run ("step 3"));
			Assert.DoesNotContain ("body Explosion(Clone)", Run ("step"));
		}
	}
}
