/*
 * Checks the theme store opened from the menu: each theme's state line, selection of the rated
 * theme through the rate prompt, and that the selected theme's card back is dealt in the next
 * match and after a restart. Gold costs 1,000, above a fresh folder's score, so clicking it opens
 * no prompt. Confirming the rate prompt prints an open-url line and makes Premium active at once.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// The theme store that the menu's store button opens.
    /// </summary>
    public class ShopTests
    {
        [Fact]
        public void StoreSelectsFreeAndRatedThemesForLaterMatches()
        {
            using (var s = new Session())
            {
                string screen = s.Run("wait 2", "click BtnStore", "wait 0.3", "look");
                Assert.Contains("- [BtnTheme#1: Classic]  (ImgIcon theme_default)  TxtState: Active\n- [BtnTheme#2: Premium]  (ImgIcon theme_premium)  TxtState: Please Rate Us!\n- [BtnTheme#3: Gold]  (ImgIcon theme_gold)  TxtState: 1,000", screen);

                // A theme priced above the total score stays locked.
                Assert.DoesNotContain("ConfirmPopup", s.Run("click BtnTheme#3", "look"));

                screen = s.Run("click BtnTheme#2", "wait 0.3", "look");
                Assert.Contains("TxtMessage: Would you like to rate us for unlocking Premium Themes?", screen);
                Assert.Contains("[BtnOk: RATE US]", screen);
                Assert.Contains("[open url] market://details?id=net.norlaza.spades", s.Run("click ConfirmPopup/BtnOk"));
                screen = s.Look();
                Assert.Contains("Classic]  (ImgIcon theme_default)  TxtState: Available", screen);
                Assert.Contains("Premium]  (ImgIcon theme_premium)  TxtState: Active", screen);

                s.Run("click ShopPopup/BtnClose", "click BtnStartGame", "wait 1");
                // One second into the match, player 2's first card shows the theme's card back.
                Assert.Equal("sprites/_themes/cards/card_bg_premium", CardHolders.Instance.Player_2.Cards[0].Back.sprite.name);

                s.Restart();
                screen = s.Run("wait 2", "click BtnStore", "wait 0.3", "look");
                Assert.Contains("Premium]  (ImgIcon theme_premium)  TxtState: Active", screen);

                // Rated, the premium theme is selected again without asking; the free one at once.
                screen = s.Run("click BtnTheme#1", "look");
                Assert.Contains("Classic]  (ImgIcon theme_default)  TxtState: Active", screen);
                Assert.DoesNotContain("ConfirmPopup", screen);
                s.Run("click ShopPopup/BtnClose", "click BtnStartGame", "wait 1");
                Assert.Equal("sprites/_themes/cards/card_bg_default", CardHolders.Instance.Player_2.Cards[0].Back.sprite.name);
            }
        }
    }
}
