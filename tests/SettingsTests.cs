/*
 * Checks the settings popup through the host's click and look commands and reads the printed
 * screen, then restarts on the same data folder to confirm each choice was saved. "wait 2" carries
 * the game past the splash to the menu, and "wait 0.3" lets a popup open before it is read. Each
 * test depends on the steps before it, so the order of commands matters. Some steps change data
 * managers directly, such as adding score or removing avatars, before the screen is read again.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The settings popup from the menu and from a match; every change is still there after a restart.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void GameSettingsSwitchAndStay()
        {
            using (var s = new Session())
            {
                // On a fresh data folder Batak is selected, and the has-upper toggle is not shown
                // for it.
                string screen = s.Run("wait 2", "click BtnSettings", "wait 0.3", "look");
                Assert.Contains("[ToogleGameTypeBatak] (on)", screen);
                Assert.DoesNotContain("ToggleHasUpper", screen);

                // The chosen type stays chosen when clicked again: one is always selected.
                screen = s.Run("click ToogleGameTypeBatak", "look");
                Assert.Contains("[ToogleGameTypeBatak] (on)", screen);
                Assert.Contains("[ToogleGameTypeIhale] (off)", screen);

                screen = s.Run("click ToogleGameTypeIhale", "look");
                Assert.Contains("[ToogleGameTypeBatak] (off)", screen);
                Assert.Contains("[ToogleGameTypeIhale] (on)", screen);
                // Choosing Ihale brings up the has-upper toggle, off until clicked.
                Assert.Contains("[ToggleHasUpper: OFF] (off)", screen);
                Assert.Contains("[ToggleHasUpper: ON] (on)", s.Run("click ToggleHasUpper", "look"));

                // Each click moves the game count on, from 3 to 5 to 1; the extra click after that
                // leaves it at 3, which the restart must keep.
                Assert.Contains("[BtnGameCount: 3]", s.Run("click BtnGameCount", "look"));
                Assert.Contains("[BtnGameCount: 5]", s.Run("click BtnGameCount", "look"));
                Assert.Contains("[BtnGameCount: 1]", s.Run("click BtnGameCount", "look"));
                s.Run("click BtnGameCount");

                // Quit saves the settings and the new start loads them, so what shows next was
                // read back from disk.
                s.Restart();
                screen = s.Run("wait 2", "click BtnSettings", "wait 0.3", "look");
                Assert.Contains("[ToogleGameTypeIhale] (on)", screen);
                Assert.Contains("[ToggleHasUpper: ON] (on)", screen);
                Assert.Contains("[BtnGameCount: 3]", screen);

                // From a match, the game settings are not offered.
                screen = s.Run("click SettingsPopup/BtnClose", "click BtnStartGame", "wait 1", "click BtnSettings", "wait 0.3", "look");
                Assert.Contains("<SettingsPopup>", screen);
                Assert.DoesNotContain("ToogleGameType", screen);
                Assert.DoesNotContain("BtnGameCount", screen);
            }
        }

        [Fact]
        public void LanguageSwitchesMenuTextsAtOnceAndStays()
        {
            using (var s = new Session())
            {
                // English is the language on a fresh folder, and the rank name is shown in it.
                string screen = s.Run("wait 2", "click BtnSettings", "wait 0.3", "look");
                Assert.Contains("[BtnLanguage: English]", screen);
                Assert.Contains("TxtRankName: BEGINNER", screen);

                // One click switches the menu texts and the popup's own buttons to Turkish without
                // a restart.
                screen = s.Run("click BtnLanguage", "look");
                Assert.Contains("[BtnLanguage: Türkçe]", screen);
                Assert.Contains("TxtRankName: ACEMİ", screen);
                Assert.Contains("[BtnClose: TAMAM]", screen);

                // The Turkish rank name straight after the splash shows that the language was
                // saved.
                s.Restart();
                Assert.Contains("TxtRankName: ACEMİ", s.Run("wait 2", "look"));
                // The last language wraps to the first.
                Assert.Contains("[BtnLanguage: English]", s.Run("click BtnSettings", "wait 0.3", "click BtnLanguage", "look"));
            }
        }

        [Fact]
        public void ChosenAvatarShowsInTheMatchAndLater()
        {
            using (var s = new Session())
            {
                // avatar_1 is the selected avatar on a fresh folder.
                string screen = s.Run("wait 2", "click BtnSettings", "wait 0.3", "click BtnAvatar", "wait 0.3", "look");
                Assert.Contains("<AvatarSelectPopup>", screen);
                Assert.Contains("(ImgAvatar avatar_1)  (ImgSelected)", screen);
                // The fifth button shows avatar_4; after OK, the settings button shows it.
                screen = s.Run("click BtnAvatar#5", "click AvatarSelectPopup/BtnOk", "look");
                Assert.Contains("[BtnAvatar]\n(ImgAvatar avatar_4)", screen);

                // The user's row on the board is the first one starting with its avatar image.
                screen = s.Run("click SettingsPopup/BtnClose", "click BtnStartGame", "wait 0.5", "look");
                Assert.StartsWith("- (ImgAvatar avatar_4)  TxtName: YOU", screen.Split('\n').First(l => l.StartsWith("- (ImgAvatar")));

                // Changed in a match, the user's board follows at once.
                s.WaitFor("SelectBidPopup");
                // The bid popup is answered with PASS first, and the new avatar, avatar_5, must
                // show on the board at once.
                screen = s.Run("click PASS", "click BtnSettings", "wait 0.3", "click BtnAvatar", "wait 0.3", "click BtnAvatar#6", "click AvatarSelectPopup/BtnOk", "look");
                Assert.StartsWith("- (ImgAvatar avatar_5)  TxtName: YOU", screen.Split('\n').First(l => l.StartsWith("- (ImgAvatar")));

                s.Restart();
                screen = s.StartMatch();
                Assert.StartsWith("- (ImgAvatar avatar_5)  TxtName: YOU", screen.Split('\n').First(l => l.StartsWith("- (ImgAvatar")));

                // With no allied avatar to choose from, OK closes the popup and keeps the avatar.
                DataManagers.Instance.AvatarDataManager.DataCollection.DataList.RemoveAll(x => x.Type == (int)AvatarType.Allied);
                screen = s.Run("click PASS", "click BtnSettings", "wait 0.3", "click BtnAvatar", "wait 0.3", "click AvatarSelectPopup/BtnOk", "look");
                Assert.Equal("popups: SettingsPopup", Session.Line(screen, "popups: "));
                Assert.StartsWith("- (ImgAvatar avatar_5)  TxtName: YOU", screen.Split('\n').First(l => l.StartsWith("- (ImgAvatar")));
            }
        }

        [Fact]
        public void ResetAsksThenBringsBackTheDefaults()
        {
            using (var s = new Session())
            {
                // A score of 300 and the theme with id 1 are saved by the restart, so the reset
                // has something to undo.
                DataManagers.Instance.ScoreDataManager.IncreaseTotalScore(300);
                DataManagers.Instance.ThemeDataManager.SelectTheme(DataManagers.Instance.ThemeDataManager.DataCollection.DataList.Find(x => x.Id == 1));
                s.Restart();
                // Switching to Turkish first checks that the confirm popup speaks the current
                // language.
                string screen = s.Run("wait 2", "click BtnSettings", "wait 0.3", "click BtnLanguage", "click BtnReset", "look");
                Assert.Contains("TxtMessage: Yeni bir oyuna başlamak istediğine emin misin?", screen);
                Assert.Contains("[BtnOk: EVET]", screen);

                // Confirming closes every popup, zeroes the won score and turns the rank name back
                // to English, so the language is reset as well.
                screen = s.Run("click ConfirmPopup/BtnOk", "wait 0.1", "look");
                Assert.DoesNotContain("popups:", screen);
                Assert.Contains("ScoreItemWon/TxtValue: 0", screen);
                Assert.Contains("TxtRankName: BEGINNER", screen);

                // Matches after the reset deal the default card back again.
                Assert.Equal("sprites/_themes/cards/card_bg_default", ThemeManager.Instance.GetBoardSprite(ThemeBoardSprite.CardBg).name);
                // The restart shows the zeroed score again, so the reset was saved.
                s.Restart();
                Assert.Contains("ScoreItemWon/TxtValue: 0", s.Run("wait 2", "look"));
            }
        }
    }
}
