/*
 * Animates score and high score text whenever the shared values change, showing each stored value
 * times scoreMultiplier. A high score change also reports the scaled value to the Google Play
 * leaderboard when signed in, and records the outcome as a 1 or 0 analytics event.
 */
using GooglePlayGames;

using ScriptableObjectUtility.Variables;

using Shape.API;

using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;

namespace Shape.Gameplay
{
	public class ScoreDisplay : MonoBehaviour
	{
		[SerializeField]
		private ObservedIntInstance scoreInstance, highscoreInstance;

		[SerializeField]
		private IntReference scoreMultiplier;

		[SerializeField]
		private TextAnimator score, highscore;

		private void OnDisable()
		{
			scoreInstance.Value.ValueChanged -= OnScoreChanged;
			highscoreInstance.Value.ValueChanged -= OnHighscoreChanged;
		}

		private void OnEnable()
		{
			scoreInstance.Value.ValueChanged += OnScoreChanged;
			highscoreInstance.Value.ValueChanged += OnHighscoreChanged;
		}

		private void OnScoreChanged(int newValue)
		{
			Debug.Log("Score changed to " + newValue);
			// A stored 12 with multiplier 10 shows 120.
			score.ChangeText((newValue * scoreMultiplier).ToString(), TextAnimationType.HorizontalSplit);
		}

		private void OnHighscoreChanged(int newValue)
		{
			Debug.Log("Highscore changed to " + newValue);
			highscore.ChangeText("Highscore: " + (newValue * scoreMultiplier).ToString(), TextAnimationType.Bounce);

			// When not signed in, nothing is reported or kept for later; only the text updates.
			if (PlayGamesPlatform.Instance.localUser.authenticated)
			{
				// The leaderboard gets the scaled value, matching what the player sees, not the
				// raw count.
				Social.ReportScore(newValue * scoreMultiplier, GPGSIds.leaderboard_highscore, (bool success) =>
				{
					if (!success)
					{
						Debug.LogWarning("Score report failed!");
						Analytics.CustomEvent("LeaderboardsReport", new System.Collections.Generic.Dictionary<string, object>
						{
							{"LeaderboardsValue",  0}
						});
					}
					else
					{
						Debug.Log("Score reported successfully");
						Analytics.CustomEvent("LeaderboardsReport", new System.Collections.Generic.Dictionary<string, object>
						{
							{"LeaderboardsValue",  1}
						});
					}
				});
			}
		}
	}
}
