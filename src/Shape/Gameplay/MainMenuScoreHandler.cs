/*
 * When the main menu opens, shows the last score and the high score scaled by scoreMultiplier,
 * hiding each label pair whose stored value is zero.
 */
using ScriptableObjectUtility.Variables;

using Shape.API;

using TMPro;

using UnityEngine;

namespace Shape.Gameplay
{
	public class MainMenuScoreHandler : MonoBehaviour, IMenuElement
	{
		public ObservedIntInstance authenticated, scoreInstance, highscoreInstance;

		public TextMeshProUGUI lastScore;
		public TextMeshProUGUI highScore;

		public GameObject LastScore;
		public GameObject HighScore;

		public IntReference scoreMultiplier;

		public float OnClose()
		{
			return 0.0f;
		}

		public void OnOpen()
		{
			if (scoreInstance.Value.Value.Equals(0))
			{
				lastScore.gameObject.SetActive(false);
				LastScore.SetActive(false);
			}
			else
			{
				lastScore.gameObject.SetActive(true);
				LastScore.SetActive(true);
				// Displayed score is the stored count times scoreMultiplier; for example a stored
				// 7 with multiplier 10 shows 70.
				lastScore.text = (scoreMultiplier * scoreInstance.Value.Value).ToString();
			}

			if (highscoreInstance.Value.Value.Equals(0))
			{
				highScore.gameObject.SetActive(false);
				HighScore.SetActive(false);
			}
			else
			{
				highScore.gameObject.SetActive(true);
				HighScore.SetActive(true);
				highScore.text = (scoreMultiplier * highscoreInstance.Value.Value).ToString();
			}
		}
	}
}
