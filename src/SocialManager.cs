/*
 * Signs the player in to Google Play Games and opens its leaderboard and achievements screens.
 * Init configures and activates the platform, and a coroutine then waits 0.15 seconds before
 * calling SignIn. A successful sign-in loads the score from the service and reports the score and
 * achievements back. The leaderboard and achievements open only when the player is authenticated;
 * otherwise a ConfirmPopup asks to log in, and its OK retries SignIn.
 */
using System.Collections;
using System.Collections.Generic;
using valvador.managers;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms.GameCenter;

public class SocialManager : NManager
{
	private static SocialManager _instance = null;

	public static SocialManager Instance
	{
		get
		{
			return _instance;
		}
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		_instance = this;
	}

	public void Init()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.
			Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();

		// StartCoroutine needs this component to be active, and SignIn then runs on a later frame
		// rather than within Init.
		StartCoroutine(WaitForSignIn());
	}
	IEnumerator WaitForSignIn()
	{
		yield return new WaitForSeconds(0.15f);
		SignIn();
	}
	public void SignIn()
	{
		PlayGamesPlatform.Instance.Authenticate((bool success) =>
		{
			// On failure nothing else happens. The sign-in prompt from ShowLeaderBoard or
			// ShowAchievements offers another attempt.
			if (success)
			{
				Debug.Log("SOCIAL: LOGIN Success");
				DataManagers.Instance.ScoreDataManager.LoadScoreFromSocial();
				DataManagers.Instance.ScoreDataManager.ReportScoreToSocial();
				DataManagers.Instance.AchievementDataManager.ReportAchievementToSocialInit();
			}
		});
	}

	public void SignOut()
	{
		PlayGamesPlatform.Instance.SignOut();

	}

	public void ShowLeaderBoard()
	{
		bool isSignIn = PlayGamesPlatform.Instance.IsAuthenticated();

		if (isSignIn)
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_score);
		}
		else
		{
			ShowSignInConfirmPopup();
		}
	}

	public void ShowAchievements()
	{
		bool isSignIn = PlayGamesPlatform.Instance.IsAuthenticated();

		if (isSignIn)
		{
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		}
		else
		{
			ShowSignInConfirmPopup();
		}

	}

	private void ShowSignInConfirmPopup()
	{
		// No cancel callback is given, so Cancel only hides the prompt.
		ConfirmPopupData popupData = new ConfirmPopupData(SpritePaths.ICON_QUESTION_BROWN,TranslationManager.Instance.GetText("confirm_popup_info_signIn"),null, TranslationManager.Instance.GetText("btn_login"), TranslationManager.Instance.GetText("btn_cancel"),OnSignInConfirmOK,null);
		global::PopupManager.Instance.Show(PopupName.ConfirmPopup.ToString(), popupData);
	}

	private void OnSignInConfirmOK(ConfirmPopupData popupData)
	{
		SignIn();
	}
}
