// The UI extensions library's sample scenes, built in code side by side in one scene.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.Examples;
using static Host;

public static class SamplesScene
{
	private static void Build()
	{
		// Example01 uses the base cell, with no message or button; the three views sit at x -8, -4
		// and 0, to the left of the other samples.
		ScrollView<Example01Scene, Example01ScrollView, FancyScrollViewCell<Example01CellDto, FancyScrollViewNullContext>>("Example01", "Item", -8, false);
		ScrollView<Example02Scene, Example02ScrollView, Example02ScrollViewCell>("Example02", "Cell", -4, true);
		ScrollView<Example03Scene, Example03ScrollView, Example03ScrollViewCell>("Example03", "Card", 0, true);

		GameObject options = Make("Options", null, 4, 0);
		// The slider starts halfway, at 0.5.
		OptionsMenu optionsMenu = options.Add<OptionsMenu>(("Slider", Make("Slider", options).Add<Slider>(("value", 0.5f))));
		Button<Text>("Magic", options, "Magic", optionsMenu.OnMagicButtonPressed, -1);
		GameObject awesome = Make("Awesome Menu", null, 4, -4);
		awesome.Add<AwesomeMenu>(("Background", Make("Background", awesome).Add<Image>()), ("Title", Make("Title", awesome).Add<Text>()));
		Button<Text>("Hide", awesome, "Hide", AwesomeMenu.Hide, -1);

		GameObject cooldown = Make("Cooldown", null, 8, 0);
		// With steps of one sixtieth of a second, the three-second cooldown takes 180 steps after
		// a click.
		CooldownButton cooldownButton = cooldown.Add<CooldownButton>(("CooldownTimeout", 3f));
		GameObject mask = Make("Mask", cooldown);
		mask.Add<SoftMaskScript>();
		mask.Add<CooldownEffect_SAUIM>(("cooldown", cooldownButton));

		GameObject snap = Make("Snap", null, 8, -4);
		HorizontalScrollSnap scrollSnap = snap.Add<HorizontalScrollSnap>();
		// The pages are children of Snap at local x 0, 1 and 2, so GoToScreen accepts 0 to 2; each
		// dot sits at the root, at x 8 to 10 and y -5.
		for (int page = 0; page < 3; page++)
		{
			Make("Screen", snap, page).Add<Text>(("text", "Screen " + page));
			Make("Dot", null, 8 + page, -5).Add<PaginationScript>(("hss", scrollSnap), ("Page", page));
		}

		GameObject radial = Make("Radial", null, 12, 0);
		radial.Add<InputField>();
		// The InputField is added on the line above, so GetComponent finds it here.
		UpdateRadialValue update = radial.Add<UpdateRadialValue>(("input", radial.GetComponent<InputField>()), ("slider", Make("Radial Slider", radial).Add<RadialSlider>()));
		Button<Text>("SetValue", radial, "Set value", update.UpdateSliderValue, -1);
		Button<Text>("SetAngle", radial, "Set angle", update.UpdateSliderAndle, -2);
	}

	/// <summary>Loads the scene; then, as the menu manager would, the awesome menu waits hidden until it is shown.</summary>
	public static void Load()
	{
		Engine.Load(Build);
		// Instance comes from Menu's Awake, so the menu must have woken during Load for this line
		// to find it.
		AwesomeMenu.Instance.gameObject.SetActive(false);
	}

	/// <summary>A sample scene with its scroll view, scroll position controller and cell template.</summary>
	private static void ScrollView<TScene, TView, TCell>(string name, string cellName, float x, bool selectable)
		where TScene : MonoBehaviour, new() where TView : MonoBehaviour, new() where TCell : MonoBehaviour, new()
	{
		GameObject view = Make(name, null, x, 0);
		GameObject cell = Make(cellName, view);
		if (selectable)
		{
			// The Button goes on the cell object itself, while the message Text gets a child
			// object of its own.
			cell.Add<TCell>(("message", Make("Message", cell).Add<Text>()), ("button", cell.Add<Button>()));
		}
		else
		{
			cell.Add<TCell>();
		}
		view.Add<TScene>(("scrollView", view.Add<TView>(("cellBase", cell), ("scrollPositionController", view.Add<ScrollPositionController>()))));
	}
}
