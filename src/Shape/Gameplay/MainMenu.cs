/*
 * Main menu screen that also starts Google Play Games: on Start it builds a default configuration,
 * activates the platform, asks for an interactive sign-in and logs the authentication state to
 * analytics. Its buttons open the leaderboard, show or hide an in-app-purchase panel, and switch
 * to the skin or gameplay menus.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;

using Shape.API;

using UnityEngine;
using UnityEngine.Analytics;

namespace Shape.Gameplay
{
	public sealed class MainMenu : UIMenu<MainMenu>
	{
		[SerializeField] private GameObject IAPPanel;

		public void OpenLeaderboard()
		{
			if (PlayGamesPlatform.Instance.localUser.authenticated)
			{
				Social.ShowLeaderboardUI();
			}
			else
			{
				// Shows the sign-in dialog (not silent) and opens the leaderboard only on success;
				// on failure the tap does nothing.
				PlayGamesPlatform.Instance.Authenticate((bool success) =>
				{

					if (!success)
						return;
					Social.ShowLeaderboardUI();

				}, false);
			}
		}

		public void OpenIAP()
		{
			// The panel reference is optional; both panel buttons do nothing when it is
			// unassigned.
			if(IAPPanel != null)
			{
				IAPPanel.SetActive(true);
			}
		}
		public void CloseIAP()
		{
			if (IAPPanel != null)
			{
				IAPPanel.SetActive(false);
			}
		}

		public void OpenSkins() => UIMenu<SkinMenu>.Instance.Open();
		public void SignInCallback(bool success)
		{
			if (success)
			{
				Debug.Log("Signed in as: " + Social.localUser.userName);
			}
			else
			{
				Debug.Log("Sign-in failed...");

			}

		}
		public void StartGame() => UIMenu<GameplayMenu>.Instance.Open();
		private void Start()
		{
			// Create client configuration
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.Build();

			PlayGamesPlatform.DebugLogEnabled = true;
			// Initialize and activate the platform
			PlayGamesPlatform.InitializeInstance(config);
			PlayGamesPlatform.Activate();
			SignIn();
			Analytics.CustomEvent("Authenticate", new System.Collections.Generic.Dictionary<string, object>
			{
				{"AuthenticationValue", PlayGamesPlatform.Instance.localUser.authenticated}
			});
			Debug.Log("Authenticated: " + PlayGamesPlatform.Instance.localUser.authenticated);
		}

		/// <summary>
		/// Skips the dialog when already signed in, so calling this again shows no second prompt.
		/// </summary>
		public void SignIn()
		{
			if (!PlayGamesPlatform.Instance.localUser.authenticated)
			{
				// Sign in with Play Game Services, showing the consent dialog
				// by setting the second parameter to isSilent=false.
				PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
			}
		}
	}
}
