/*
 * Plays whole matches through a Session by text commands ("wait", "click", "look", "key") and
 * asserts on the screen text and output they return. Boards and Count are small parsers over that
 * text, and the tests treat board 0 as the user's seat and a board's index as its seat number.
 * Because deals and computer bids are random, several tests branch on what the screen shows or
 * retry until a usable match comes up. Settings that a test needs are written through
 * DataManagers.Instance before a Restart so that the next match picks them up.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Whole matches of both modes, played through the host's commands as a user plays them.
    /// </summary>
    public class MatchTests
    {
        /// <summary>
        /// Keeps the four player boards in screen order; an index here is the seat number, with 0
        /// as the user.
        /// </summary>
        static string[] Boards(string screen)
        {
            return screen.Split('\n').Where(l => l.StartsWith("- (ImgAvatar")).ToArray();
        }

        /// <summary>
        /// Counts the space-separated entries after the prefix, so "hand: a b c" gives 3; Substring
        /// assumes the line found begins with start.
        /// </summary>
        static int Count(string screen, string start)
        {
            string line = Session.Line(screen, start);
            return line.Substring(start.Length).Split(' ', StringSplitOptions.RemoveEmptyEntries).Length;
        }

        [Fact]
        public void MatchOpensSavedModeWithBanner()
        {
            using (var s = new Session())
            {
                // Saved before Restart so the match opens in Ihale, whose lowest bid is Five, not
                // Four.
                DataManagers.Instance.SettingsDataManager.SetUserGameType((int)GameTypeId.Ihale);
                s.Restart();
                string screen = s.StartMatch();
                Assert.Contains("[ad] banner shown", string.Join("\n", s.Output));
                Assert.Contains("[Five]", screen);
                Assert.DoesNotContain("[Four]", screen);
            }
        }

        [Fact]
        public void BatakMatchBidsPlaysAndScores()
        {
            using (var s = new Session())
            {
                string dealt = s.Run("wait 2", "click BtnStartGame", "wait 0.2", "look");
                // All 52 cards are dealt, 13 to each seat, and no bid shows yet.
                Assert.Equal(13, Count(dealt, "hand: "));
                Assert.Equal("cards: Two 13, Three 13, Four 13, deck 0", Session.Line(dealt, "cards: "));
                Assert.DoesNotContain("TxtTurnScore", dealt);

                // Bids go in seat order from the starter; each computer bid shows 1.1 s after its turn.
                int starter = Array.FindIndex(Boards(dealt), b => b.Contains("(ImgPlay)"));
                // The waits bracket the 1.1 s delay: 1.0 s after the click no bid shows, and 1.2 s
                // after it the starter's bid shows when the starter is a computer.
                Assert.DoesNotContain("TxtTurnScore", s.Run("wait 0.8", "look"));
                if (starter != 0) Assert.Contains("TxtTurnScore", Boards(s.Run("wait 0.2", "look"))[starter]);
                string screen;
                screen = s.WaitFor("SelectBidPopup");
                var boards = Boards(screen);
                // Walks from the starter up to the user's seat, wrapping at 4: starter 2 checks
                // seats 2 and 3, and starter 0 checks none.
                for (int seat = starter; seat != 0; seat = (seat + 1) % 4)
                {
                    Assert.Contains("TxtTurnScore", boards[seat]);
                }
                // Batak bids here stop at Seven.
                Assert.Contains("[Seven]", screen);
                Assert.DoesNotContain("[Eight]", screen);

                s.Run("click Three");
                // Only the seats after the user and before the starter bid after the user: starter
                // 2 checks seat 1 alone, starter 0 checks seats 1 to 3. Each is blank and then
                // shows its bid 1.2 s later, so they bid one at a time.
                for (int seat = 1; seat < 4 && seat != starter; seat++)
                {
                    Assert.DoesNotContain("TxtTurnScore", Boards(s.Look())[seat]);
                    Assert.Contains("TxtTurnScore", Boards(s.Run("wait 1.2", "look"))[seat]);
                }

                // Play: a marked card and a card out of turn are both ignored.
                bool triedMarked = false, triedOutOfTurn = false;
                // One pass per half second of play, at most 400, until the win or loss popup
                // opens.
                for (int i = 0; i < 400 && !(s.Popups().Contains("GameWonPopup") || s.Popups().Contains("GameLostPopup")); i++)
                {
                    screen = s.Look();
                    // Substring(6) drops "hand: "; a card with an "x" prefix is one the user may
                    // not play now.
                    string[] hand = Session.Line(screen, "hand: ").Substring(6).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    // The user's turn needs the play mark on board 0 and at least one unmarked
                    // card.
                    bool myTurn = Boards(screen)[0].Contains("(ImgPlay)") && hand.Any(c => !c.StartsWith("x"));
                    if (myTurn && !triedMarked && hand.Any(c => c.StartsWith("x")))
                    {
                        // Clicks the marked card by its name without the "x"; an unchanged hand
                        // size shows it was not played.
                        s.Run("click " + hand.First(c => c.StartsWith("x")).Substring(1), "wait 0.5");
                        Assert.Equal(hand.Length, Count(s.Look(), "hand: "));
                        triedMarked = true;
                    }
                    // While a computer has the turn, clicking the user's first card must leave the
                    // hand unchanged.
                    if (!myTurn && !triedOutOfTurn && hand.Length > 0 && Boards(screen).Skip(1).Any(b => b.Contains("(ImgPlay)")))
                    {
                        s.Run("click " + hand[0].TrimStart('x'));
                        Assert.Equal(hand.Length, Count(s.Look(), "hand: "));
                        triedOutOfTurn = true;
                    }
                    if (myTurn) s.Run("click " + hand.First(c => !c.StartsWith("x")));
                    s.Run("wait 0.5");
                }
                // Only the out-of-turn click is required; a marked card may never come up on the
                // user's turn.
                Assert.True(triedOutOfTurn);

                // Scored against the bid: the user's tricks stand on the board as tricks/bid.
                screen = s.Look();
                string[] score = Boards(screen)[0].Split("TxtTurnScore: ")[1].Split(' ')[0].Split('/');
                int tricks = int.Parse(score[0]), diff = tricks - 3;
                // Making the bid of 3 by up to 2 extra tricks scores 30 plus the extra, and
                // anything else scores -30: 4 tricks gives 31, 6 or 2 give -30.
                int expected = diff >= 0 && diff <= 2 ? 30 + diff : -30;
                // A space is added after both sides so that a score such as 31 cannot match 310.
                Assert.Contains("TxtName: YOU  TxtTotalScore: " + expected + " ", Session.Line(screen, "- TxtName: YOU") + " ");
                // The saved total starts at 0 and does not go below it, so a -30 match leaves 0.
                Assert.Equal(Math.Max(0, expected), DataManagers.Instance.ScoreDataManager.GetTotalScore());
                s.Run("wait 0.5");
                Assert.Contains("[ad] interstitial shown", string.Join("\n", s.Output));
            }
        }
    
        [Fact]
        public void RoundEndPopupDealsNextGameOrGoesHome()
        {
            using (var s = new Session())
            {
                DataManagers.Instance.SettingsDataManager.SetUserGameCount((int)GameCount.Three);
                s.Restart();
                s.StartMatch();
                string screen = s.PlayUntil("Three", "GameRoundEndPopup");
                Assert.Contains("[BtnOk: 1/3]", screen);
                s.Run("wait 0.5");
                Assert.Contains("[ad] interstitial shown", string.Join("\n", s.Output));

                screen = s.Run("click GameRoundEndPopup/BtnOk", "wait 0.2", "look");
                Assert.Equal(13, Count(screen, "hand: "));
                Assert.Contains("TxtGameCount: 1/3", screen);
                screen = s.PlayUntil("Three", "GameRoundEndPopup");
                Assert.Contains("[BtnOk: 2/3]", screen);
                // Only the output after the last "TxtGameCount: 1/3" is searched, so the
                // interstitial shown after the first round must not come again after the second.
                Assert.DoesNotContain("[ad] interstitial shown", string.Join("\n", s.Output).Split("TxtGameCount: 1/3").Last());

                s.Run("click GameRoundEndPopup/BtnCancel", "wait 0.1");
                Assert.Contains("== Start ==", s.Look());
            }
        }

        /// <summary>
        /// A match that ends with a positive score adds it to the saved total, unlocks the rank it
        /// passes and, past a rate threshold, makes the rate prompt ready. Deals are random, so
        /// matches are played until one ends above zero.
        /// </summary>
        [Fact]
        public void PositiveMatchAddsScoreUnlocksRankAndReadiesRatePrompt()
        {
            using (var s = new Session())
            {
                // A total of 995 sits 5 below the lowest rate threshold of 1000, so any positive
                // Batak score, at least 30, crosses it.
                DataManagers.Instance.ScoreDataManager.IncreaseTotalScore(995);
                s.Restart();
                s.Run("wait 2", "click BtnStartGame");
                for (int i = 0; i < 30; i++)
                {
                    s.WaitFor("SelectBidPopup");
                    string end = s.PlayUntil("Three", "GameWonPopup", "GameLostPopup");
                    if (DataManagers.Instance.ScoreDataManager.GetTotalScore() > 995)
                    {
                        Assert.Contains("RankUnlockPopup", s.Popups());
                        Assert.Contains("TxtTitle_2: SERGEANT S.", s.Look());
                        Assert.Contains("[sound] UnlockAchievement", s.Run("wait 0.5"));
                        s.Restart();
                        Assert.Contains("Do you like Spades?", s.Run("wait 2", "look"));
                        return;
                    }
                    // A match at zero or below adds nothing: the total stays at 995 and no rank
                    // unlocks.
                    Assert.DoesNotContain("RankUnlockPopup", s.Popups());
                    Assert.Equal(995, DataManagers.Instance.ScoreDataManager.GetTotalScore());
                    s.Run(end.Contains("GameWonPopup") ? "click GameWonPopup/BtnOk" : "click GameLostPopup/BtnOk", "wait 0.1");
                }
                Assert.Fail("no match ended above zero");
            }
        }

        [Fact]
        public void IhaleMatchBidsPicksTrumpAndScoresByWinnersBid()
        {
            using (var s = new Session())
            {
                DataManagers.Instance.SettingsDataManager.SetUserGameType((int)GameTypeId.Ihale);
                s.Restart();
                string screen = s.StartMatch();
                // A computer that already took Seven leaves the user no winning bid: start again.
                for (int i = 0; i < 5 && screen.Contains("[Seven] (disabled)"); i++)
                {
                    s.Run("click PASS", "wait 6", "key Escape", "click BtnOk", "wait 0.1", "click BtnStartGame");
                    screen = s.WaitFor("SelectBidPopup");
                }
                Assert.Equal(new[] { "[PASS]", "[Five]", "[Six]", "[Seven]" }, screen.Split('\n').Where(l => l.StartsWith("[PASS]") || l.StartsWith("[Five]") || l.StartsWith("[Six]") || l.StartsWith("[Seven]")).Select(l => l.Split(' ')[0]).ToArray());
                // A bid already taken is disabled.
                string taken = Boards(screen).Select(b => b.Contains("TxtTurnScore: 5") ? "Five" : b.Contains("TxtTurnScore: 6") ? "Six" : null).FirstOrDefault(b => b != null);
                if (taken != null) Assert.Contains("[" + taken + "] (disabled)", screen);

                s.Run("click Seven");
                screen = s.WaitFor("SelectKozPopup");
                s.Run("click BtnHeart", "wait 0.5");
                Assert.Contains("TxtKoz: Heart", s.Look());

                string end = s.PlayUntil("Seven", "GameWonPopup", "GameLostPopup");
                string[] score = Boards(end)[0].Split("TxtTurnScore: ")[1].Split(' ')[0].Split('/');
                int tricks = int.Parse(score[0]);
                Assert.Equal("7", score[1]);
                // In Ihale a made bid scores 10 a trick, so 9 tricks give 90; a missed bid of 7
                // scores -70.
                int expected = tricks >= 7 ? tricks * 10 : -70;
                Assert.Contains("TxtName: YOU  TxtTotalScore: " + expected + " ", Session.Line(end, "- TxtName: YOU") + " ");
            }
        }
    }
}
