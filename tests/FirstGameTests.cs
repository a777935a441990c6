using System.Linq;
using System.Reflection;
using Shape.API;
using Shape.Gameplay;
using UnityEngine;
using Xunit;

public class FirstGameTests : SceneTest
{
	[Fact]
	public void OnlyTheFirstLaunchOrAResetShowsTheTutorial()
	{
		Launch(tutorialSeen: false);
		Run("click StartGame", "wait 0.1");
		Assert.True(IsShown("Welcome"));
		// The same tutorialSeen value now skips the tutorial, so the first game is remembered
		// across launches until ResetFirstGame runs.
		Launch(tutorialSeen: false);
		Run("click StartGame", "wait 0.1");
		Assert.False(IsShown("Tutorial"));
		Assert.NotEmpty(Engine.Shown<ShapeMover>());
		FirstGameActivator activator = UIMenu<GameplayMenu>.Instance.GetComponentInChildren<FirstGameActivator>(true);
		// ResetFirstGame is non-public and reached by reflection, so renaming it fails here only
		// at run time.
		typeof(FirstGameActivator).GetMethod("ResetFirstGame", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activator, null);
		Launch(tutorialSeen: false);
		Run("click StartGame", "wait 0.1");
		Assert.True(IsShown("Welcome"));
	}

	[Fact]
	public void TheTutorialSlowsTimeThenDropsMarkedShapes()
	{
		Launch(tutorialSeen: false);
		Run("click StartGame", "wait 0.1");
		// The player is moved far off so no falling shape touches it during the tutorial.
		Player.Instance.transform.position = new Vector3(100, -6);
		Run("wait 1");
		Assert.Equal(0.1f, Time.timeScale, 3);
		Assert.Empty(Engine.Shown<ShapeMover>());
		Run("wait 2");
		Assert.Equal(1, Time.timeScale);
		ShapeMover first = Shown<ShapeMover>();
		Assert.True(first.MatchesPlayer);
		Run("wait 2");
		Assert.All(Engine.Shown<TutorialSymbol>(), symbol => Assert.Equal(
			symbol.GetComponentInParent<ShapeMover>().MatchesPlayer ? "target" : "avoid", symbol.GetComponent<SpriteRenderer>().sprite.name));
		first.transform.position = Player.Instance.transform.position;
		Run("wait 0.05");
		ShapeMover second = Shown<ShapeMover>();
		Assert.Equal(second.MatchesPlayer ? "target" : "avoid", second.GetComponentsInChildren<SpriteRenderer>()[1].sprite.name);
		Run("wait 9");
		// Four start shapes are printed by this point.
		Assert.Equal(4, Printed().Split('\n').Count(line => line.StartsWith("Start shape:")));
		Assert.All(Engine.Shown<ShapeMover>().Where(shape => !shape.ShowTutorial), shape => Assert.Null(shape.GetComponentInChildren<TutorialSymbol>(true)));
		Assert.Contains(Engine.Shown<ShapeMover>(), shape => !shape.ShowTutorial);
	}
}
