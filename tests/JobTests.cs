using Xunit;
using static Game;

/// <summary>One test a job of the game, through the controls a user has.</summary>
public class JobTests : Game {

	[Fact]
	public void SplashFadesIntoTheMenuWithTheBestSavedScore () {
		string screen = Launch (300, 1200, 800);
		Assert.Contains ("scene MainMenu", screen);
		Assert.Contains ("text BestScore: 1200", screen);
	}
}
