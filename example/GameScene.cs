// The game's scene, built in code as Unity's scene loading and serializer would build it.
using System.Linq;
using ScriptableObjectUtility.Events;
using ScriptableObjectUtility.Variables;
using Shape.API;
using Shape.Gameplay;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using static Host;

public static class GameScene
{
	/// <summary>
	/// Build is not run here; it is passed to Engine.Load, which decides when the scene is built.
	/// </summary>
	public static void Load() => Engine.Load(Build);

	private static void Build()
	{
		// One reference object wraps the difficulty asset and is handed to ShapeMover,
		// ShapeSpawner and Player alike, so all three read the same settings.
		DifficultyReference difficulty = new DifficultyReference { Value = Asset<DifficultySettings>("Difficulty") };
		// These observed ints are assets shared by several components: score and highscore reach
		// ScoreController, MainMenuScoreHandler and ScoreDisplay, and highscore also backs
		// ScoringSettings.Highscore.
		ObservedIntInstance score = Asset<ObservedIntInstance>("Score"), highscore = Asset<ObservedIntInstance>("Highscore");
		// Currency goes to SkinController, which loads it from and saves it to PlayerPrefs, and to
		// ScoreController; multiplier goes to ScoreController and MultiplierDisplay.
		ObservedIntInstance multiplier = Asset<ObservedIntInstance>("Multiplier"), currency = Asset<ObservedIntInstance>("Currency");
		GameEvent missedShape = Asset<GameEvent>("Missed Shape");
		IntReference scoreMultiplier = new IntReference { Value = 10 };
		string[] shapeNames = { "circle", "square", "triangle" };
		int[] costs = { 0, 5, 10, 20 };
		// Each skin takes its cost by position, so Classic costs 0, Neon 5, Candy 10 and Gold 20.
		// Each skin gets three shapes with ids 1 to 3 and sprites named skin then shape, such as
		// Neon triangle. SkinController indexes skins in this order and stores ownership under
		// OwnedSkin plus the index.
		Skin[] skins = new[] { "Classic", "Neon", "Candy", "Gold" }.Select((skin, i) => Asset<Skin>(skin, ("diamondCost", costs[i]),
			("shapes", shapeNames.Select((shape, j) => Asset<Shape.API.Shape>(shape, ("id", j + 1), ("sprite", Asset<Sprite>(skin + " " + shape)))).ToArray()))).ToArray();

		Make("Main Camera").Add<Camera>(("orthographicSize", 10f), ("aspect", 0.5625f)).gameObject.tag = "MainCamera";
		Make("Skins").Add<SkinController>(("Skins", skins.ToList()), ("currency", currency));
		GameObject scoring = Make("Scoring");
		// Add sets each pair by field name through reflection, so the names must match the
		// component's fields exactly; the two AudioSources are separate components on one object.
		scoring.Add<ScoreController>(("missedShapeEvent", missedShape), ("score", score), ("highscore", highscore), ("multiplier", multiplier),
			("currencyRef", currency), ("settings", Asset<ScoringSettings>("Scoring", ("highscore", highscore))),
			("PitchableSource", scoring.Add<AudioSource>()), ("NonPitchedSource", scoring.Add<AudioSource>()),
			("PointUpSound", Asset<AudioClip>("point")), ("LostMultiplierSound", Asset<AudioClip>("lost multiplier")), ("MaxMultiplierSound", Asset<AudioClip>("max multiplier")));

		GameObject symbol = Engine.Prefab(Make("Tutorial Symbol"));
		symbol.Add<SpriteRenderer>();
		// ShapeMover receives the TutorialSymbol component, not its object, as symbolPrefab.
		TutorialSymbol symbolPrefab = symbol.Add<TutorialSymbol>(("targetSprite", Asset<Sprite>("target")), ("avoidSprite", Asset<Sprite>("avoid")),
			("targetSortingLayerName", "Target"), ("avoidSortingLayerName", "Avoid"));
		GameObject shapePrefab = Engine.Prefab(Make("Shape"));
		shapePrefab.tag = "Shape";
		shapePrefab.Add<SpriteRenderer>();
		shapePrefab.Add<BoxCollider2D>();
		// Every shape copy carries the same difficulty reference and symbol prefab; the spawner
		// below gets this object as ShapePrefab.
		shapePrefab.Add<ShapeMover>(("difficulty", difficulty), ("symbolPrefab", symbolPrefab));
		Make("Spawner").Add<ShapeSpawner>(("difficulty", difficulty), ("ShapePrefab", shapePrefab));

		// Add returns the component, so .gameObject steps back to the object to add its sprite;
		// Stars sits 2 up with multiplier 0.5, Clouds 2 down with 1.
		Make("Stars", null, 0, 2).Add<ParalaxEffect>(("ParalaxMultiplier", 0.5f)).gameObject.Add<SpriteRenderer>(("sprite", Asset<Sprite>("stars")));
		Make("Clouds", null, 0, -2).Add<ParalaxEffect>(("ParalaxMultiplier", 1f)).gameObject.Add<SpriteRenderer>(("sprite", Asset<Sprite>("clouds")));

		GameObject player = Make("Player", null, 0, -6);
		player.Add<AudioSource>();
		GameObject sprite = Make("Player Sprite", player);
		sprite.Add<SpriteRenderer>();
		sprite.Add<Animator>();
		// Each collider box is 1 wide and centred on its child's local y: the good one spans 0.40
		// to 0.50 and the bad one -0.50 to 0.40, so they meet at 0.40 without overlapping.
		player.Add<Player>(("death", Asset<AudioClip>("death")), ("tap", Asset<AudioClip>("tap")), ("difficulty", difficulty),
			("goodCollider", Collider("Good Collider", player, 0.45f, 0.1f)), ("badCollider", Collider("Bad Collider", player, -0.05f, 0.9f)));
		// MissedShapeHandler and ScoreController receive the same Missed Shape event asset.
		player.Add<MissedShapeHandler>(("missedShapeEvent", missedShape));

		GameObject main = Make("Main Menu");
		GameObject mainShop = Make("IAP Panel", main, 0, -4);
		MainMenu mainMenu = Menu<MainMenu>(main, ("IAPPanel", mainShop));
		GameObject scores = Make("Scores", main, 0, 4);
		scores.Add<MainMenuScoreHandler>(("scoreInstance", score), ("highscoreInstance", highscore), ("scoreMultiplier", scoreMultiplier),
			("LastScore", Label("Last Score Label", scores, "Last score", 1)), ("lastScore", Label("Last Score", scores, "", 0.5f).GetComponent<TextMeshProUGUI>()),
			("HighScore", Label("Highscore Label", scores, "Highscore", -0.5f)), ("highScore", Label("Highscore", scores, "", -1).GetComponent<TextMeshProUGUI>()));
		Button<TextMeshProUGUI>("StartGame", main, "Play", mainMenu.StartGame, 1);
		Button<TextMeshProUGUI>("OpenSkins", main, "Skins", mainMenu.OpenSkins, 0);
		Button<TextMeshProUGUI>("OpenLeaderboard", main, "Leaderboard", mainMenu.OpenLeaderboard, -1);
		Shop(main, mainShop, mainMenu.OpenIAP, mainMenu.CloseIAP);

		GameObject gameplay = Make("Gameplay");
		Menu<GameplayMenu>(gameplay);
		Make("Setup", gameplay).Add<GameplaySetup>();
		GameObject hud = Make("Hud", gameplay, 0, 8);
		hud.Add<ScoreDisplay>(("scoreInstance", score), ("highscoreInstance", highscore), ("scoreMultiplier", scoreMultiplier),
			("score", Animated("Score", hud, 0)), ("highscore", Animated("Highscore", hud, 1)));
		hud.Add<MultiplierDisplay>(("multiplier", multiplier), ("text", Animated("Multiplier", hud, -1)));
		GameObject tutorial = Make("Tutorial", gameplay);
		// The welcome label starts hidden; the UnityEvent handed to FirstGameActivator carries a
		// listener that shows it again.
		GameObject welcome = Label("Welcome", tutorial, "Catch your own shape, dodge the others", 3);
		welcome.SetActive(false);
		UnityEvent onAwake = new UnityEvent();
		onAwake.AddListener(() => welcome.SetActive(true));
		tutorial.Add<FirstGameActivator>(("onAwake", onAwake));
		tutorial.Add<Tutorial>();

		GameObject skinMenuObject = Make("Skin Menu");
		GameObject skinShop = Make("IAP Panel", skinMenuObject, 0, -4);
		SkinMenu skinMenu = Menu<SkinMenu>(skinMenuObject, ("IAPPanel", skinShop));
		GameObject card = Engine.Prefab(Make("Skin Card"));
		GameObject content = Make("Content", card);
		GameObject images = Make("Shapes", content);
		foreach (string shape in shapeNames)
		{
			Make("Shape Image", images).Add<UnityEngine.UI.Image>();
		}
		Button<TextMeshProUGUI>("Equip", content, "", null, -1);
		Button<TextMeshProUGUI>("Buy", content, "", null, -2);
		GameObject selectorObject = Make("Selector", skinMenuObject);
		new GameObject("Cards", typeof(RectTransform)).transform.SetParent(selectorObject.transform);
		selectorObject.Add<AudioSource>();
		SkinSelector selector = selectorObject.Add<SkinSelector>(("skinTemplate", card), ("success", Asset<AudioClip>("success")), ("fail", Asset<AudioClip>("fail")));
		Button<TextMeshProUGUI>("BackToMain", skinMenuObject, "Back", selector.BackToMain, -6);
		Shop(skinMenuObject, skinShop, skinMenu.OpenIAP, skinMenu.CloseIAP);
	}

	/// <summary>A menu with its open and close animation.</summary>
	private static T Menu<T>(GameObject menu, params (string, object)[] fields) where T : UIMenu<T>, new()
	{
		// The menu component is added with its fields, then an Animator and a handler with a 0.25
		// second animationTime go on the same object; the component is returned so callers can
		// wire buttons to it.
		T component = menu.Add<T>(fields);
		menu.Add<Animator>();
		menu.Add<AnimatorMenuEventHandler>(("animationTime", 0.25f));
		return component;
	}

	private static void Shop(GameObject menu, GameObject panel, UnityAction open, UnityAction close)
	{
		Button<TextMeshProUGUI>("OpenIAP", menu, "Shop", open, -3);
		Label("Offers", panel, "Diamond packs", 0);
		Button<TextMeshProUGUI>("CloseIAP", panel, "Close", close, -1);
		// The panel is hidden only after its children exist, so it starts closed with its contents
		// already built.
		panel.SetActive(false);
	}

	private static PlayerCollider Collider(string name, GameObject player, float y, float height)
	{
		GameObject collider = Make(name, player, 0, y);
		collider.Add<BoxCollider2D>(("size", new Vector2(1, height)));
		return collider.Add<PlayerCollider>();
	}

	/// <summary>
	/// Returns the object, not the text, so callers that need the text use GetComponent.
	/// </summary>
	private static GameObject Label(string name, GameObject parent, string text, float y)
		=> Make(name, parent, 0, y).Add<TextMeshProUGUI>(("text", text)).gameObject;

	private static TextAnimator Animated(string name, GameObject parent, float y)
	{
		// Label supplies the TextMeshProUGUI and the next line the Animator, both of which
		// TextAnimator requires.
		GameObject text = Label(name, parent, "", y);
		text.Add<Animator>();
		return text.Add<TextAnimator>();
	}
}
