/*
 * Drives the game as a player would: each test calls Launch, sometimes with saved scores, then
 * gives Run a script of clicks, keys, slider moves, touches and steps, and asserts on the text
 * dump returned. Until takes a condition on that dump and a step limit, for events whose exact
 * step is left open.
 */
using Xunit;
using UnityEngine;
using static Game;

/// <summary>One test a job of the game, through the controls a user has.</summary>
public class JobTests : Game {

	[Fact]
	public void SplashFadesIntoTheMenuWithTheBestSavedScore () {
		// The scores come out of order, so the menu must pick the highest, 1200, not the first or
		// last.
		string screen = Launch (300, 1200, 800);
		Assert.Contains ("scene MainMenu", screen);
		Assert.Contains ("text BestScore: 1200", screen);
	}

	[Fact]
	public void MenuTurnsMusicOffClosesPopupsAndQuitsKeepingTheSetting () {
		Launch ();
		string screen = Run ("click Settings", "click Music");
		Assert.Contains ("text MusicText: Music: Off", screen);
		Assert.Contains ("music stopped", screen);
		// Escape is read on frames that run no physics step too.
		Time.timeScale = 0;
		// The first Escape closes the settings popup, the second opens the quit question, and No
		// closes it.
		Assert.DoesNotContain ("button Music", Run ("key Escape"));
		Assert.Contains ("button Yes", Run ("key Escape"));
		Assert.DoesNotContain ("button Yes", Run ("click No"));
		Run ("click Settings", "click Quit", "click Yes");
		Assert.True (Engine.quit);
		// Relaunching shows that Off outlived the quit.
		screen = Launch ();
		Assert.Contains ("text MusicText: Music: Off", screen);
		Assert.Contains ("music stopped", screen);
	}

	[Fact]
	public void ChoosingALevelStartsTheGameThere () {
		Launch ();
		Assert.DoesNotContain ("button low", Run ("click Play", "click Cancel"));
		// On extreme the 70 steps below pass its 59 but fall short of the 84 on high, so a plane
		// shows this level took hold.
		Assert.Contains ("button Ready", Run ("click Play", "click extreme"));
		// The first plane comes after 59 steps on extreme, 84 on high and 167 on low.
		Assert.Contains ("body FighterPlane(Clone)", Run ("click Ready", "step 70"));
	}

	[Fact]
	public void TanksOpenByBestScoreAndTheChosenOnePlays () {
		Launch (2500);
		string screen = Run ("click Tanks");
		// The newline makes the match fail on "button 2 (locked)", so a best of 2500 must open
		// tank 2.
		Assert.Contains ("button 2\n", screen);
		Assert.Contains ("button 3 (locked)", screen);
		Assert.Contains ("3 is locked", Run ("click 3"));
		Assert.DoesNotContain ("button Play", Run ("click 2", "click Cancel"));
		Assert.Contains ("scene MainMenu", Run ("click Back"));
		Assert.Contains ("scene MainMenu", Run ("click Tanks", "key Escape"));
		// The trailing space matches a body named exactly 2 before its position.
		Assert.Contains ("body 2 ", Run ("click Tanks", "click 2", "click Play", "click Ready"));
	}

	[Fact]
	public void CreditsGoBackByButtonAndEscape () {
		Launch ();
		Assert.Contains ("scene Credits", Run ("click Credits"));
		Assert.Contains ("scene MainMenu", Run ("click Back"));
		Assert.Contains ("scene MainMenu", Run ("click Credits", "key Escape"));
	}

	[Fact]
	public void ScoresListHighestFirstWithRanks () {
		Launch (5, 40, 12);
		string screen = Run ("click Scores");
		Assert.Contains ("text Scores: 40 12 5\n", screen);
		Assert.Contains ("text Ranks: 1 2 3\n", screen);
		Assert.Contains ("scene MainMenu", Run ("click Back"));
		Assert.Contains ("scene MainMenu", Run ("click Scores", "key Escape"));
	}

	[Fact]
	public void ReadyPauseResumeRestartAndQuit () {
		Launch ();
		Run ("click Play", "click low");
		Assert.Contains ("button Pause", Run ("click Ready"));
		Assert.Contains ("button Resume", Run ("click Pause"));
		Assert.Contains ("button Pause", Run ("click Resume"));
		Assert.Contains ("button Ready", Run ("click Pause", "click Restart"));
		Assert.Contains ("button Ready", Run ("click Ready", "key R"));
		Assert.Contains ("button Pause", Run ("click Ready", "click Pause", "click Quit", "click No"));
		Assert.Contains ("scene MainMenu", Run ("click Pause", "click Quit", "click Yes"));
		Assert.Contains ("button Yes", Run ("key Escape"));
	}

	[Fact]
	public void TheGunAimsAndTheFireButtonShootsAlongIt () {
		Launch ();
		string screen = Run ("click Play", "click low", "click Ready", "slide Gun 90", "touch 100 500", "step 20");
		// Two missiles fired at different steps share x = -17.5, so at gun angle 90 they move only
		// along y.
		Assert.Equal (2, Count (screen, "body PlayerMissile(Clone) (-17.5, "));
	}

	[Fact]
	public void TheMovementSliderMovesTheTankAndTheCameraFollows () {
		Launch ();
		string screen = Run ("click Play", "click low", "click Ready", "slide Movement -5");
		// Tank at x -5, camera at x 2: the camera keeps 7 units to its right.
		Assert.Contains ("body 1 (-5.0, 0.0, 0.0)", screen);
		Assert.Contains ("camera (2.0, 0.0, 0.0)", screen);
	}

	[Fact]
	public void EnemiesComeAndFire () {
		Launch ();
		Run ("click Play", "click extreme", "click Ready");
		foreach (var enemy in new[] { "FighterPlane", "FighterPlane_1", "EnemyTank", "TankGranade", "Helicoptor", "Helicoptor_bullet" }) {
			Assert.Contains ("body " + enemy + "(Clone)", Until (s => s.Contains ("body " + enemy + "(Clone)"), 400));
		}
	}

	[Fact]
	public void MissilesDestroyEnemiesForScoreAndHealth () {
		Launch ();
		Run ("click Play", "click extreme", "click Ready", "slide Gun 0", "touch 100 500");
		// The score text starts as "Score: : 0"; a hit by the held fire changes it.
		string screen = Until (s => !s.Contains ("text Score: : 0\n"), 400);
		Assert.DoesNotContain ("text Score: : 0\n", screen);
	}

	[Fact]
	public void AtNoHealthTheGameIsOverAndTheScoreIsSaved () {
		Launch ();
		Run ("click Play", "click extreme", "click Ready");
		// Without firing, extreme enemies must wear health to zero within 3000 steps.
		string screen = Until (s => s.Contains ("GameOverScore"), 3000);
		Assert.Contains ("text GameOverScore: Score: 0", screen);
		Assert.DoesNotContain ("body 1 ", screen);
		// The only saved score is this game's 0.
		Assert.Contains ("text Scores: 0\n", Run ("click Quit", "click Scores"));
	}
}
