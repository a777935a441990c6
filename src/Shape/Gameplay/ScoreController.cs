/*
 * Keeps score, multiplier, currency and high score in shared observed ints and reacts to gameplay:
 * each shape change adds the multiplier to the score and raises the multiplier up to
 * maxMultiplier, a missed shape resets it to 1, and WaitingForInput resets the round. Raising the
 * high score saves it to PlayerPrefs through its change handler.
 */
using ScriptableObjectUtility.Events;
using ScriptableObjectUtility.Variables;

using Shape.API;

using Sirenix.OdinInspector;

using UnityEngine;

namespace Shape.Gameplay
{
	public class ScoreController : MonoBehaviour
	{
		[SerializeField]
		private GameEvent missedShapeEvent;
		[SerializeField]
		private ObservedIntInstance score;
		[SerializeField]
		private ObservedIntInstance highscore;
		[SerializeField]
		private ObservedIntInstance multiplier;
		[SerializeField]
		private ObservedIntInstance currencyRef;
		[SerializeField]
		private ScoringSettings settings;
		[SerializeField]
		private AudioSource PitchableSource;
		[SerializeField]
		private AudioSource NonPitchedSource;
		[SerializeField]
		private AudioClip PointUpSound;
		[SerializeField]
		private AudioClip LostMultiplierSound;
		[SerializeField]
		private AudioClip MaxMultiplierSound;

		[SerializeField]
		private int maxMultiplier = 8;

		[SerializeField]
		[MinMaxSlider(0.1f, 2f)]
		private Vector2 pitchRange = new Vector2(0.8f, 1.3f);

		private const int DefaultMultiplier = 1;

		/// <summary>
		/// Resets once on load so score, multiplier and the saved high score are in place before
		/// the first round.
		/// </summary>
		private void Awake() => OnGameStart();

		/// <summary>
		/// A missing key reads as 0.
		/// </summary>
		private void LoadHighscore() => highscore.Value.Value = PlayerPrefs.GetInt("Highscore");

		private void OnDisable()
		{
			Player.WaitingForInput -= OnGameStart;
			Player.changeShape -= OnShapeChanged;
			score.Value.ValueChanged -= OnScoreChanged;
			highscore.Value.ValueChanged -= OnHighscoreChanged;
			missedShapeEvent.Unregister(OnShapeMissed);
		}

		private void OnEnable()
		{
			Player.WaitingForInput += OnGameStart;
			Player.changeShape += OnShapeChanged;
			score.Value.ValueChanged += OnScoreChanged;
			highscore.Value.ValueChanged += OnHighscoreChanged;
			missedShapeEvent.Register(OnShapeMissed);
		}

		private void OnGameStart()
		{
			score.Value.Value = 0;
			LoadHighscore();
			multiplier.Value.Value = DefaultMultiplier;
		}

		private void OnHighscoreChanged(int newValue) => SaveHighscore();

		private void OnScoreChanged(int newValue)
		{
			// The threshold is settings.Highscore; once the score exceeds it, the score is copied
			// into highscore, whose change handler saves it.
			if (score.Value > settings.Highscore)
				highscore.Value.Value = score.Value.Value;
		}

		private void OnShapeChanged(Shape.API.Shape newShape)
		{
			// Score gains the multiplier held before this step; multiplier 3 adds 3, then the
			// multiplier becomes 4.
			score.Value.Value += multiplier.Value;
			// At the cap each further shape also earns one currency and plays the max sound
			// instead of the pitched one.
			if (multiplier.Value.Value == maxMultiplier)
			{
				currencyRef.Value.Value++;
				NonPitchedSource.PlayOneShot(MaxMultiplierSound);
			}
			else
			{
				// Pitch rises with the multiplier: with range 0.8–1.3 and cap 8, multiplier 4
				// gives 0.8 + 0.5 × 0.5 = 1.05.
				PitchableSource.pitch = Mathf.Lerp(pitchRange.x, pitchRange.y, (float)multiplier.Value.Value / maxMultiplier);
				PitchableSource.PlayOneShot(PointUpSound);
			}
			// Clamped so the multiplier never passes maxMultiplier.
			multiplier.Value.Value = Mathf.Min(multiplier.Value + 1, maxMultiplier);
		}

		private void OnShapeMissed()
		{
			multiplier.Value.Value = DefaultMultiplier;
			NonPitchedSource.PlayOneShot(LostMultiplierSound);
		}

		private void SaveHighscore()
		{
			PlayerPrefs.SetInt("Highscore", highscore.Value);
			PlayerPrefs.Save();
		}
	}
}
