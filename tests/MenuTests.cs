/*
 * Checks the menus through the scene host: buying and equipping skins, the shop panel, leaderboard
 * sign-in, highscore reporting and hiding a menu once its close animation ends. Preferences
 * written with PlayerPrefs before a relaunch act as saved state from an earlier launch. Sign-in is
 * made to fail through PlayGamesPlatform.RefuseSignIn, and each outcome is read from the printed
 * output.
 */
using System.Linq;
using GooglePlayGames;
using Shape.API;
using Shape.Gameplay;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void ASkinIsRefusedWithoutCurrencyThenBoughtAndEquipped()
	{
		Launch();
		Run("click OpenSkins", "click Buy");
		Assert.Contains("Sound: fail", Printed());
		// With no currency the purchase fails, and all 3 Buy buttons stay.
		Assert.Equal(3, Engine.Shown<Transform>().Count(t => t.name == "Buy"));
		PlayerPrefs.SetInt("Currency", 7);
		PlayerPrefs.Save();
		Launch();
		Run("click OpenSkins", "click Buy");
		Assert.Contains("Sound: success", Printed());
		// Buying spends 5 of the 7 currency, leaves 2 Buy buttons and selects skin 1, whose Equip
		// button alone stays interactable.
		Assert.Equal(2, PlayerPrefs.GetInt("Currency"));
		Assert.Equal(2, Engine.Shown<Transform>().Count(t => t.name == "Buy"));
		Assert.Equal(1, SkinController.CurrentSelectedSkin);
		Assert.Equal(new[] { true, false }, Engine.Shown<UnityEngine.UI.Button>().Where(b => b.name == "Equip").Select(b => b.interactable));
	}

	[Fact]
	public void TheEquippedSkinIsKeptForTheNextLaunch()
	{
		Launch();
		// Marks skin 2 as owned, as if it had been bought on an earlier launch.
		PlayerPrefs.SetInt("OwnedSkin2", 1);
		PlayerPrefs.Save();
		Launch();
		Run("click OpenSkins", "click Equip 1", "click BackToMain", "wait 0.5");
		Launch();
		Run("click OpenSkins");
		Assert.Equal(2, SkinController.CurrentSelectedSkin);
		// Exactly one skin shows "Equipped"; the other owned skins show "Equip".
		Assert.Equal(new[] { "Equip", "Equipped" }, Engine.Shown<TMPro.TextMeshProUGUI>().Where(t => t.name == "Label" && t.text.StartsWith("Equip")).Select(t => t.text).Distinct().Order());
		Run("click BackToMain", "wait 0.5", "click StartGame", "wait 1.1");
		// Both the player sprite and the spawned shapes must come from the equipped skin.
		Assert.StartsWith("Candy ", Player.Instance.GetComponentInChildren<SpriteRenderer>().sprite.name);
		Assert.StartsWith("Candy ", Shown<ShapeMover>().GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void TheShopPanelsOpenAndClose()
	{
		Launch();
		Run("click OpenIAP");
		Assert.True(IsShown("Offers"));
		Run("click CloseIAP", "click OpenSkins", "wait 0.5", "click OpenIAP");
		Assert.True(IsShown("Offers"));
		Run("click CloseIAP");
		Assert.False(IsShown("Offers"));
	}

	[Fact]
	public void TheLeaderboardShowsSignedInOrAfterASignIn()
	{
		PlayGamesPlatform.RefuseSignIn = true;
		Launch();
		Run("click OpenLeaderboard");
		string printed = Printed();
		Assert.Contains("Sign-in failed...", printed);
		Assert.DoesNotContain("Leaderboard:", printed);
		// Once sign-in is allowed, clicking the leaderboard again shows it, and a further click
		// shows it again.
		PlayGamesPlatform.RefuseSignIn = false;
		Run("click OpenLeaderboard");
		Assert.Contains("Leaderboard:", Printed());
		Run("click OpenLeaderboard");
		Assert.Contains("Leaderboard:", Printed());
	}

	[Fact]
	public void ANewHighscoreIsReportedScaled()
	{
		Launch();
		Run("click StartGame", "wait 0.1");
		Drop(Player.Instance.currentShape);
		Run("wait 0.1", "click OpenLeaderboard");
		string printed = Printed();
		// Analytics receive the stored value 1, while the leaderboard receives the shown score of
		// 10.
		Assert.Contains("Analytics: LeaderboardsReport LeaderboardsValue=1", printed);
		Assert.Contains("Leaderboard: leaderboard_highscore 10", printed);
	}

	[Fact]
	public void AMenuHidesAfterItsCloseAnimation()
	{
		Launch();
		Run("click StartGame", "wait 0.1");
		string printed = Printed();
		Assert.Contains("Gameplay animation: OnOpen", printed);
		Assert.Contains("Main Menu animation: OnClose", printed);
		// The main menu stays visible while its close animation plays and is hidden only
		// afterwards.
		Assert.True(IsShown("Main Menu"));
		Run("wait 0.2");
		Assert.False(IsShown("Main Menu"));
		IMenuElement hidden = UIMenu<MainMenu>.Instance.GetComponent<AnimatorMenuEventHandler>();
		// On a menu that is already hidden, OnClose returns 0 and logs a warning, because Unity
		// cannot start a coroutine on an inactive object.
		Assert.Equal(0, hidden.OnClose());
		Assert.Contains("Warning: Couldn't start coroutine OnClose", Printed());
	}
}
