// The host's part of Unity: it loads a scene built in code, then runs frames on typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class Host
{
	/// <summary>
	/// Each step is one sixtieth of a second; wait turns its seconds into a count of these steps.
	/// </summary>
	public const float Frame = 1 / 60f;

	public static void Main(string[] args)
	{
		// Any argument exactly equal to samples loads the samples scene instead of the game.
		Launch(args.Contains("samples"));
		// Reading stops at end of input or at a line that reads quit once trimmed.
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
		{
			Run(line);
		}
	}

	/// <summary>Loads the game's scene or the samples' and runs the first frame.</summary>
	public static void Launch(bool samples)
	{
		(samples ? (Action)SamplesScene.Load : GameScene.Load)();
		Engine.Step(Frame);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// rest is every word after the first, joined again with single spaces, so extra spaces
		// between words are dropped.
		string rest = string.Join(" ", words.Skip(1));
		switch (words.FirstOrDefault())
		{
			// An empty or all-space line has no first word and does nothing.
			case null:
				break;
			// A count that fails to parse falls through to Unknown command; otherwise the seconds
			// round to whole frames, so wait 0.5 runs 30 steps and a negative count runs none.
			case "wait" when float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				for (int i = 0; i < Math.Round(seconds / Frame); i++)
				{
					Engine.Step(Frame);
				}
				break;
			case "tap":
				Input.BeginTouch();
				Engine.Step(Frame);
				break;
			case "click":
				Click(words.Skip(1).ToArray());
				break;
			case "look":
				// Objects whose parent holds a Button are left out, since the button's own
				// description already shows its label text.
				foreach (GameObject shown in Engine.Shown<Transform>().Select(t => t.gameObject).Where(o => !(o.transform.parent && o.transform.parent.GetComponent<Button>())))
				{
					// Only components on this object itself count, and any that show nothing or
					// empty text are dropped; an object with nothing left is not printed.
					string seen = string.Join(", ", shown.GetComponentsInChildren<Component>().Where(c => c.gameObject == shown).Select(Describe).Where(d => !string.IsNullOrEmpty(d)));
					if (seen != "")
					{
						Console.WriteLine($"{shown.name}: {seen} {shown.transform.position}");
					}
				}
				break;
			// Without a shown InputField this case does not match, and the line is reported as
			// unknown.
			case "type" when Engine.Shown<InputField>().FirstOrDefault() is InputField input:
				input.text = rest;
				break;
			default:
				Console.WriteLine("Unknown command: " + line.Trim());
				break;
		}
	}

	/// <summary>Clicks the N-th shown object of that name, counted from 0.</summary>
	private static void Click(string[] words)
	{
		int index = 0;
		// A last word that is a number picks the match, so click Screen 2 clicks the third shown
		// Screen; a lone word is always the name, and index stays 0 when parsing fails.
		bool numbered = words.Length > 1 && int.TryParse(words[^1], out index);
		string name = string.Join(" ", numbered ? words[..^1] : words);
		GameObject target = Engine.Shown<Transform>().Select(t => t.gameObject).Where(o => o.name == name).ElementAtOrDefault(index);
		if (target == null)
		{
			Console.WriteLine($"Nothing shown is named {name} (#{index})");
		}
		else if (target.GetComponent<IPointerClickHandler>() is IPointerClickHandler handler)
		{
			handler.OnPointerClick(new PointerEventData());
		}
		else
		{
			Console.WriteLine(name + " cannot be clicked");
		}
	}

	/// <summary>What a component shows on the screen, if anything.</summary>
	private static string Describe(Component component) => component switch
	{
		TextMeshProUGUI text => text.text,
		Text text => text.text,
		InputField input => $"input \"{input.text}\"",
		SpriteRenderer sprite when sprite.sprite => sprite.sprite.name + (sprite.transform.localScale.x == 1 ? "" : $" at scale {sprite.transform.localScale.x:0.00}"),
		Image image => image.sprite ? image.sprite.name : image.color.ToString(),
		Button button => $"[{button.GetComponentInChildren<TextMeshProUGUI>()?.text ?? button.GetComponentInChildren<Text>()?.text}]" + (button.interactable ? "" : " cannot be pressed"),
		Slider slider => "slider " + slider.value,
		RadialSlider radial => $"value {radial.Value:0.###}, angle {radial.Angle:0.#}",
		SoftMaskScript mask => $"cutoff {mask.CutOff:0.00}",
		HorizontalScrollSnap snap => "page " + snap.CurrentPage,
		_ => null,
	};

	/// <summary>Makes an object, under a parent if one is given, at a local position.</summary>
	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject made = new GameObject(name);
		made.transform.SetParent(parent ? parent.transform : null);
		// The position is set after parenting, so x and y are relative to the parent, or to the
		// world when there is none.
		made.transform.localPosition = new Vector3(x, y);
		return made;
	}

	/// <summary>Adds a component with its serialized fields, as the scene file gives them.</summary>
	public static T Add<T>(this GameObject target, params (string field, object value)[] fields) where T : Component, new()
	{
		T component = target.AddComponent<T>();
		foreach ((string field, object value) in fields)
		{
			Field(typeof(T), field).SetValue(component, value);
		}
		return component;
	}

	public static T Asset<T>(string name, params (string field, object value)[] fields) where T : UnityEngine.Object, new()
	{
		T asset = new T { name = name };
		foreach ((string field, object value) in fields)
		{
			Field(typeof(T), field).SetValue(asset, value);
		}
		return asset;
	}

	private static FieldInfo Field(Type type, string name)
		=> type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) ?? Field(type.BaseType, name);

	/// <summary>A button wired to a call, as a scene's onClick is, with a label child.</summary>
	public static Button Button<TLabel>(string name, GameObject parent, string label, UnityEngine.Events.UnityAction call, float y = 0) where TLabel : Component, new()
	{
		GameObject made = Make(name, parent, 0, y);
		Button button = made.Add<Button>();
		if (call != null)
		{
			button.onClick.AddListener(call);
		}
		// The label is set through a field named text, so TLabel needs such a field.
		Field(typeof(TLabel), "text").SetValue(Make("Label", made).Add<TLabel>(), label);
		return button;
	}
}
