/*
 * Checks the start flow through the host's commands: splash timing, sign-in, saving on quit, the
 * score board and rank list, the rate prompt, the back key, the social buttons and popups shown
 * straight from code. Some tests open a second Session with offline set to follow the failure
 * paths; each Session gets its own temporary folder, deleted on dispose. Score and settings are
 * written through the data managers, and Restart, which quits, resets and starts again, makes the
 * game save and reload them before the screen is read.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The start, the menu and the popups around it, played through the host's commands.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void SplashShowsVersionThenMenuAndQuitSaves()
        {
            using (var s = new Session())
            {
                string splash = s.Look();
                Assert.Contains("== Init ==", splash);
                Assert.Contains("TxtVersion: 1.0", splash);
                // The splash is still up at 1.4 seconds and the menu is up by 1.6; the sign-in
                // line comes 0.2 seconds later.
                Assert.Contains("== Init ==", s.Run("wait 1.4", "look"));
                Assert.Contains("== Start ==", s.Run("wait 0.2", "look"));
                Assert.Contains("[sign-in] signed in", s.Run("wait 0.2"));
                // The settings file is written on quit, so it is absent until then.
                Assert.False(File.Exists(Path.Combine(s.DataPath, "user_setting.xml")));

                s.Run("quit");

                Assert.True(s.Ended);
                Assert.True(File.Exists(Path.Combine(s.DataPath, "user_setting.xml")));
                Assert.True(File.Exists(Path.Combine(s.DataPath, "user_score.xml")));
            }

            using (var s = new Session(offline: true))
            {
                Assert.Contains("[sign-in] failed: offline", s.Run("wait 2"));
            }
        }

        [Fact]
        public void ScoreBoardShowsRankAndRankListStates()
        {
            using (var s = new Session())
            {
                string menu = s.Run("wait 2", "look");
                Assert.Contains("TxtRankName: BEGINNER", menu);
                Assert.DoesNotContain("ImgIconRank", menu);

                DataManagers.Instance.ScoreDataManager.IncreaseTotalScore(300);
                s.Restart();
                menu = s.Run("wait 2", "look");
                // 300 is past the 250 needed for the rank, and the bar fills toward 500: (300 -
                // 250) / (500 - 250) = 20%.
                Assert.Contains("TxtValue: 300", menu);
                Assert.Contains("TxtRankName: CORPORAL", menu);
                Assert.Contains("(ImgIconRank icon_rank_2)", menu);
                // Between the next rank's 250 and 500.
                Assert.Contains("RankProgressBar: 20%", menu);

                string list = s.Run("click BtnRank", "look");
                string[] rows = list.Split('\n');
                // The list has one row per rank, 20 in all.
                Assert.Equal(20, System.Array.FindAll(rows, r => r.StartsWith("- ")).Length);
                // Rank 1 is open, rank 2, the current one, is selected, and rank 3 is locked.
                Assert.DoesNotContain("BgLocked", Session.Line(list, "- (BgNormal)  (ImgIconRank icon_rank_1)"));
                Assert.Contains("BgSelected", Session.Line(list, "- (BgNormal)  (BgSelected)  (ImgIconRank icon_rank_2)"));
                // The appended space makes "SERGEANT " match the whole name; if no row is found,
                // Line returns null, null plus a space is a single space, and the assertion fails
                // instead of throwing.
                Assert.Contains("TxtName: SERGEANT ", Session.Line(list, "- (BgNormal)  (BgLocked)  (ImgIconRank icon_rank_3)") + " ");

                // Shown again, the list is rebuilt, not doubled.
                list = s.Run("click RankListPopup/BtnClose", "click BtnRank", "wait 0.1", "look");
                Assert.Equal(20, System.Array.FindAll(list.Split('\n'), r => r.StartsWith("- ")).Length);
            }
        }

        [Fact]
        public void RatePromptStoresTheAnswer()
        {
            using (var s = new Session())
            {
                // Ready is set in memory and saved by the restart, so the prompt shows at the
                // menu.
                DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData.State = (int)GameRateState.Ready;
                s.Restart();
                string menu = s.Run("wait 2", "look");
                Assert.Contains("TxtMessage: Do you like Spades?", menu);

                // OK opens the store page and is saved as Rated, with the Rated flag set, so no
                // prompt shows after the next restart.
                Assert.Contains("[open url] market://details?id=net.norlaza.spades", s.Run("click BtnOk"));
                s.Restart();
                Assert.Equal((int)GameRateState.Rated, DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData.State);
                Assert.True(DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.Rated);
                Assert.DoesNotContain("ConfirmPopup", s.Run("wait 2", "look"));
            }

            using (var s = new Session())
            {
                DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData.State = (int)GameRateState.Ready;
                s.Restart();
                // Cancel is saved as Ignored.
                s.Run("wait 2", "click BtnCancel");
                s.Restart();
                Assert.Equal((int)GameRateState.Ignored, DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData.State);
            }
        }

        [Fact]
        public void BackKeyAsksToQuitOnMenuAndHomeInMatch()
        {
            using (var s = new Session())
            {
                s.Run("wait 2", "key Escape");
                Assert.Contains("TxtMessage: Are you sure want to quit game?", s.Look());
                // With a popup open the key does nothing more.
                Assert.Equal("popups: ConfirmPopup", s.Run("key Escape", "wait 0.2", "look").Split('\n')[1]);
                s.Run("click BtnOk");
                Assert.True(s.Ended);
            }

            using (var s = new Session())
            {
                s.StartMatch();
                s.Run("key Escape");
                Assert.DoesNotContain("ConfirmPopup", s.Popups());
                // After the pass and six seconds, the back key asks to end the match; OK hides the
                // banner ad and returns to the menu.
                s.Run("click PASS", "wait 6", "key Escape");
                Assert.Contains("Are you sure want to end the game?", s.Look());
                Assert.Contains("[ad] banner hidden", s.Run("click BtnOk", "wait 0.1"));
                Assert.Contains("== Start ==", s.Look());
            }
        }

        [Fact]
        public void SocialButtonsShowBoardsOrOfferSignIn()
        {
            using (var s = new Session())
            {
                DataManagers.Instance.ScoreDataManager.IncreaseTotalScore(300);
                s.Restart();
                s.Run("wait 2");
                Assert.Contains("[leaderboard LEADERBOARD_ID_SCORE] 300", s.Run("click BtnLeaderBoard"));
                // A score of 300 completes both the PRIVATE and the CORPORAL achievements.
                Assert.Contains("ACHIEVEMENT_ID_PRIVATE 100%, ACHIEVEMENT_ID_CORPORAL 100%", s.Run("click BtnAchievements"));
            }

            using (var s = new Session(offline: true))
            {
                s.Run("wait 2", "click BtnLeaderBoard");
                Assert.Contains("TxtMessage: You must login for this action!", s.Look());
                // Making sign-in available lets the login prompt's OK succeed, after which the
                // leaderboard opens with a score of 0.
                GooglePlayGames.PlayGamesPlatform.SignInAvailable = true;
                Assert.Contains("[sign-in] signed in", s.Run("click BtnOk"));
                Assert.Contains("[leaderboard LEADERBOARD_ID_SCORE] 0", s.Run("click BtnLeaderBoard"));
            }
        }

        [Fact]
        public void InfoAndAvatarPopupsShowWhenShown()
        {
            using (var s = new Session())
            {
                s.Run("wait 2");
                // Popups shown straight from code, not from a button, must still print their name
                // and content.
                PopupManager.Instance.Show(PopupName.InfoPopup.ToString(), new InfoPopupData("Hello"));
                string screen = s.Look();
                Assert.Contains("<InfoPopup>", screen);
                Assert.Contains("TxtMessage: Hello", screen);
                s.Run("click InfoPopup/BtnOk");

                PopupManager.Instance.Show(PopupName.AvatarSelectPopup.ToString(), new AvatarSelectPopupData());
                screen = s.Look();
                Assert.Contains("<AvatarSelectPopup>", screen);
                Assert.Contains("(ImgAvatar avatar_6)", screen);
            }
        }
    }
}
