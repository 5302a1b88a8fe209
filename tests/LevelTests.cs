/*
 * Each test runs after the constructor has picked character 0 and waited two seconds for the Level
 * scene to load, then drives the windows with the start program's tooth, press, over, release and
 * wait commands and reads the ToothFillingGame fields and the printed output.
 */
using UnityEngine;
using Xunit;

// The tooth-filling windows of the Level scene, reached by picking a character.
public class LevelTests : Game
{
	public LevelTests()
	{
		Run("select 0", "wait 2");
	}

	static ToothFillingGame Tooth(int n)
	{
		// Windows are inactive until opened, so the game is reached through Program.fillingWindows
		// rather than GameObject.Find, which skips inactive objects.
		return Program.fillingWindows[n].transform.Find("ToothFillingGame").GetComponent<ToothFillingGame>();
	}

	void Fill(int n)
	{
		// Holds one press across all six over commands, visiting the stars in order 1 to 6.
		Run("tooth " + n, "press", "over Star1", "over Star2", "over Star3", "over Star4", "over Star5", "over Star6");
	}

	[Fact]
	public void FillingBothTeethFinishesThePhase()
	{
		Fill(0);
		ToothFillingGame game = Tooth(0);
		Assert.All(game.stars, star => Assert.Equal(0.5f, star.GetComponent<CanvasGroup>().alpha));
		Assert.Equal(5, game.starsCollected);
		Assert.False(game.closeFillingWindowButton.interactable);
		Run("wait 1");
		Assert.Null(game.fillingAnimationHolder.transform.Find("CariesPS"));
		Assert.EndsWith("animation CariesExplode on FillingAnimation\n", Output);
		Assert.True(game.itemForThisGame.itemsDone[0]);
		Assert.False(game.holeInToothImageHolder.enabled);
		Run("wait 2");
		Assert.True(game.closeFillingWindowButton.interactable);
		Assert.True(game.closeButtonFinishedAnimationHolder.activeSelf);
		Assert.False(Program.fillingWindows[0].activeSelf);
		Assert.Equal(0, LevelManager.levelManager.phaseQuestsCompleted[0]);

		Fill(1);
		Run("wait 3");
		Assert.Equal(1, LevelManager.levelManager.phaseQuestsCompleted[0]);
		Assert.Contains("animation ItemDoneAnimation on DoneMark\nparticles SuccessParticle\n", Output);
	}

	[Fact]
	public void AStarOutOfOrderOrALiftStartsTheRoundAgain()
	{
		ToothFillingGame game = Tooth(1);
		Run("tooth 1", "press", "over Star1", "over Star2", "over Star4");
		Assert.Equal(0, game.starsCollected);
		Assert.All(game.stars, star => Assert.Equal(1f, star.GetComponent<CanvasGroup>().alpha));
		Assert.EndsWith("sound WrongFruitInBlenderSound\n", Output);

		Run("press", "over Star1", "release");
		Assert.Equal(0, game.starsCollected);
		Assert.Equal(1f, game.stars[0].GetComponent<CanvasGroup>().alpha);
		// After the release, 2.9 seconds show no tutorial and 3.1 seconds do.
		Run("wait 2.9");
		Assert.False(game.tutorialHolder.activeSelf);
		Run("wait 0.2");
		Assert.True(game.tutorialHolder.activeSelf);
		Run("wait 7");
		Assert.EndsWith("animation ShowHint on Hint\nanimation ShowHint on Hint\n", Output);
		Run("press", "wait 8");
		Assert.False(game.tutorialHolder.activeSelf);
	}

	[Fact]
	public void ReopeningTheWindowStartsANewRound()
	{
		Run("tooth 0", "press", "over Star1", "over Star2");
		Assert.Equal(2, Tooth(0).starsCollected);
		// Closing goes through MenuManager directly, since the start program has no command for
		// it.
		Find<MenuManager>("Canvas").ClosePopUpMenu(Program.fillingWindows[0]);
		Run("tooth 0");
		Assert.Equal(0, Tooth(0).starsCollected);
	}
}
