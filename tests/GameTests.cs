/*
 * Drives the shape-catching game through the shared scene host and checks what it shows, prints
 * and stores: the menu at launch, turning, catching, dying, pooling, the multiplier and the
 * highscore. Each test calls Launch first, then feeds script lines such as "click", "tap" and
 * "wait" through Run. Drop places a shape straight onto the player, so a catch or a hit follows
 * within a frame or two. Printed clears the captured output on each call, so every check sees only
 * what happened since the previous one.
 */
using System.Linq;
using Shape.API;
using Shape.Gameplay;
using TMPro;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	private static Player Player => Player.Instance;

	/// <summary>
	/// A shape from the current skin that is not the player's current shape; dropping it counts as
	/// a wrong shape.
	/// </summary>
	private static Shape.API.Shape Other => SkinController.CurrentSkin.GetRandomShape(Player.currentShape.id);

	private static string Text(string name) => Shown<TextMeshProUGUI>(name).text;

	[Fact]
	public void LaunchOpensTheMainMenuSignedIn()
	{
		Launch();
		Assert.True(IsShown("StartGame"));
		Assert.False(IsShown("Gameplay") || IsShown("Skin Menu") || IsShown("Last Score") || IsShown("Highscore"));
		string printed = Printed();
		Assert.Contains("Signed in as: Player", printed);
		Assert.Contains("Analytics: Authenticate AuthenticationValue=True", printed);
	}

	[Fact]
	public void StartGameReadiesThePlayerAndSpawns()
	{
		Launch();
		Run("click StartGame", "wait 0.6");
		Assert.Equal(PlayerState.right, Player.state);
		Assert.True(Player.transform.position.x > 0);
		Assert.Equal("0", Text("Score"));
		Assert.InRange(Shown<Transform>("Stars").localScale.x, 0.95f, 1);
		Assert.Contains("Player Sprite animation: Spawn", Printed());
		Assert.False(IsShown("Main Menu"));
		ShapeMover shape = Shown<ShapeMover>();
		Assert.InRange(shape.transform.position.x, -3, 3);
		Assert.InRange(shape.transform.position.y, 8, 10);
	}

	[Fact]
	public void ThePlayerTurnsAtTheEdgeAndOnATap()
	{
		Launch();
		// A tap right after the start flips the player from moving right to moving left.
		Run("click StartGame", "tap");
		Assert.Equal(PlayerState.left, Player.state);
		Assert.Contains("Sound: tap", Printed());
		// After about two seconds the player reaches the left edge, near x between -5.1 and -4,
		// and turns back right.
		Run("wait 2.1");
		Assert.Equal(PlayerState.right, Player.state);
		Assert.InRange(Player.transform.position.x, -5.1f, -4);
	}

	[Fact]
	public void ACatchScoresAndRaisesTheMultiplier()
	{
		Launch();
		Run("click StartGame", "wait 0.1");
		ShapeMover caught = Drop(Player.currentShape);
		Run("wait 0.05");
		Assert.False(caught.gameObject.activeSelf);
		// The catch is scored at the old 1x multiplier, so 10 points, and only then does the
		// multiplier rise to 2x.
		Assert.Equal("10", Text("Score"));
		Assert.Equal("2x", Text("Multiplier"));
		Assert.Equal("Highscore: 10", Text("Highscore"));
		// The stored highscore is one tenth of the shown one: 10 points on screen are saved as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Highscore"));
	}

	[Fact]
	public void AWrongShapeKillsButNotInTheInvincibleFrame()
	{
		Launch();
		Run("click StartGame", "wait 0.1");
		Drop(Player.currentShape);
		// For exactly one frame after a catch, the player must survive a wrong shape.
		Engine.Step(Host.Frame);
		// The wrong shape is moved 0.5 below the height Drop uses, so it reaches the player.
		Drop(Other, 0.01f).transform.position += new Vector3(0, -0.5f);
		Engine.Step(Host.Frame);
		Assert.Equal(PlayerState.right, Player.state);
		Run("wait 0.1");
		Drop(Other).transform.position += new Vector3(0, -0.5f);
		Run("wait 0.5");
		Assert.Equal(PlayerState.dead, Player.state);
		Assert.Contains("Sound: death", Printed());
		// Once the player dies, every shape on screen is removed.
		Assert.Empty(Engine.Shown<ShapeMover>());
		Assert.Equal("10", Text("Last Score"));
		Assert.False(IsShown("Gameplay"));
		Run("wait 1");
		Assert.Empty(Engine.Shown<ShapeMover>());
		Assert.InRange(Shown<Transform>("Stars").localScale.x, 0, 0.05f);
	}

	[Fact]
	public void AfterAReloadADeathReachesOnlyTheNewScene()
	{
		Launch();
		Run("click StartGame", "wait 2.5");
		// Relaunches while the first game is still running, so the death below must reach only the
		// new scene.
		Launch();
		Run("click StartGame", "wait 0.1");
		Drop(Other).transform.position += new Vector3(0, -0.5f);
		Run("wait 0.5");
		Assert.Equal(PlayerState.dead, Player.state);
		Assert.Empty(Engine.Shown<ShapeMover>());
		Assert.DoesNotContain("Error", Printed());
	}

	[Fact]
	public void TheHighscoreIsKeptForTheNextLaunch()
	{
		Launch();
		Run("click StartGame", "wait 0.1");
		Drop(Player.currentShape);
		Run("wait 0.1");
		Launch();
		Assert.Equal("10", Text("Highscore"));
		Assert.False(IsShown("Last Score"));
	}

	[Fact]
	public void AfterMaxFalsesWrongShapesTheNextMatches()
	{
		Launch();
		Run("click StartGame");
		// Over 30 spawns, no more than 3 wrong shapes may come in a row before a matching one
		// appears.
		for (int spawned = 0, wrongInARow = 0; spawned < 30; spawned++)
		{
			bool matches = ShapeSpawner.Instance.SpawnRandomShape().MatchesPlayer;
			wrongInARow = matches ? 0 : wrongInARow + 1;
			Assert.InRange(wrongInARow, 0, 3);
		}
	}

	[Fact]
	public void AShapeFallsAndGoesBackToThePool()
	{
		Launch();
		Run("click StartGame", "wait 0.05");
		ShapeMover shape = Shown<ShapeMover>();
		shape.transform.position = new Vector3(0, -9.95f);
		Run("wait 0.1");
		Assert.False(shape.gameObject.activeSelf);
		Run("wait 1");
		// The same instance shows up again, which shows that a fallen shape is reused from the
		// pool and not recreated.
		Assert.Same(shape, Shown<ShapeMover>());
	}

	[Fact]
	public void AMissedShapeResetsTheMultiplierOnce()
	{
		Launch();
		Run("click StartGame", "wait 0.1");
		Drop(Player.currentShape);
		Run("wait 0.1");
		// Clears the output, so the single-sound check below counts only the miss.
		Printed();
		// Placed 3 to the side and lowered 2.4, the shape passes the player without being caught.
		ShapeMover missed = Drop(Player.currentShape, 3);
		missed.transform.position += new Vector3(0, -2.4f);
		Run("wait 0.1");
		Assert.Equal("", Text("Multiplier"));
		Assert.Equal("10", Text("Score"));
		Assert.Single(Printed().Split('\n').Where(line => line.Contains("Sound: lost multiplier")));
		// A second miss, this time of a wrong shape, must not play the lost-multiplier sound
		// again.
		Drop(Other, 3).transform.position += new Vector3(0, -2.4f);
		Run("wait 0.1");
		Assert.DoesNotContain("lost", Printed());
	}

	[Fact]
	public void TheScoreControllerCapsTheMultiplierAndPaysCurrencyThere()
	{
		Launch();
		Run("click StartGame", "wait 0.1");
		for (int i = 0; i < 9; i++)
		{
			Drop(Player.currentShape);
			Run("wait 0.05");
		}
		Assert.Equal("8x", Text("Multiplier"));
		// Each catch scores 10 times the multiplier in force before it, and the multiplier stops
		// at 8. So catches 1 to 8 score 10 to 80 and the ninth scores 80 again, for 440 in total.
		Assert.Equal((1 + 2 + 3 + 4 + 5 + 6 + 7 + 8 + 8) * 10 + "", Text("Score"));
		Assert.Equal(2, PlayerPrefs.GetInt("Currency"));
	}
}
