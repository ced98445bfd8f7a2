/*
 * Checks the game's scoring, card-selection, trick, starter and bidding rules by reaching into a
 * live GameManager with reflection. Call and Field search the runtime type and then each base
 * type, so private members anywhere in the chain can be invoked or set. StartMatch stores the mode
 * in settings and restarts the session so the match opens in that mode, paused at the user's bid.
 * Deal then replaces the user's hand and the center and has the manager rebuild _playableCards for
 * player One. Each test owns one Session, and disposing it resets the engine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules both modes rest on, run on the game manager of a match that the host started.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// DeclaredOnly is added per level inside the loops, so each type in the chain is searched
        /// for its own members only; that is how private members of base classes are found, which a
        /// search on the derived type alone does not return.
        /// </summary>
        const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Returns the first method, nearest the runtime type, whose name and parameter count
        /// match. Overloads with the same count are not told apart by parameter type. If no type in
        /// the chain has a match, it throws MissingMethodException; exceptions thrown inside the
        /// invoked method arrive wrapped in TargetInvocationException.
        /// </summary>
        static object Call(object target, string name, params object[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethods(ANY | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null) return method.Invoke(target, args);
            }
            throw new System.MissingMethodException(name);
        }

        /// <summary>
        /// The nearest declaration wins, so a derived field hides a base field of the same name;
        /// throws MissingFieldException when none exists.
        /// </summary>
        static FieldInfo Field(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, ANY | BindingFlags.DeclaredOnly);
                if (field != null) return field;
            }
            throw new System.MissingFieldException(name);
        }

        /// <summary>
        /// The cast unboxes value types, so T must match the field's type exactly, for example
        /// Get&lt;int&gt; on an int field.
        /// </summary>
        static T Get<T>(object target, string name) { return (T)Field(target, name).GetValue(target); }
        static void Set(object target, string name, object value) { Field(target, name).SetValue(target, value); }

        /// <summary>A match of the mode, stopped at the user's bid, where nothing else moves.</summary>
        static GameManager StartMatch(Session s, GameTypeId mode)
        {
            // Restart runs quit, which saves the settings, so the mode set here is what the
            // restarted game loads.
            DataManagers.Instance.SettingsDataManager.SetUserGameType((int)mode);
            s.Restart();
            s.StartMatch();
            // First throws if no root object named GameManagers exists after the match has
            // started.
            var managers = Engine.Roots.First(r => r.name == "GameManagers").GetComponent<GameManagers>();
            // Batak gets the Batak manager; any other mode gets the Ihale one.
            return mode == GameTypeId.Batak ? (GameManager)managers.BatakGameManager : managers.IhaleGameManager;
        }

        static PlayerData Player(GameManager manager, PlayerId id)
        {
            return (PlayerData)Call(manager, "GetPlayerData", (int)id);
        }

        /// <summary>
        /// Writes the bid and the trick count straight into the player's score view model; the
        /// round-end call in the first test turns these into TurnScoreTotal.
        /// </summary>
        static void Score(GameManager manager, PlayerId id, Bid bid, int tricks)
        {
            var vm = Player(manager, id).ScoreVm;
            vm.Bid = bid;
            vm.TurnScore = tricks;
        }

        static CardData Data(CardType type, int id)
        {
            // An id of 1 is given Value 14 so an ace ranks above a king (13), and every other id
            // keeps its number: Data(Club, 1) has Value 14, Data(Heart, 12) has 12. Each card is
            // marked open and held by Player_1, whichever holder it is later added to.
            return new CardData { Id = id, Type = (int)type, Value = id == 1 ? 14 : id, Holder = (int)Holder.Player_1, State = (int)CardState.Open };
        }

        /// <summary>Gives the user this hand and the center these cards, the first one led.</summary>
        static List<Card> Deal(GameManager manager, CardData[] hand, params CardData[] center)
        {
            var holders = CardHolders.Instance;
            // The card objects are destroyed before the list is cleared, so no old card is left on
            // screen once its reference is gone.
            holders.Player_1.Cards.ForEach(c => Object.Destroy(c.gameObject));
            holders.Player_1.Cards.Clear();
            var theme = DataManagers.Instance.ThemeDataManager.UserDataCollection.UserThemeData.ThemeData;
            foreach (var data in hand) holders.Player_1.AddCard(CardManager.Instance.CreateCard(data, holders.Player_1.transform, theme));
            holders.Center.Clear();
            // Clears the cards recorded by the previous Deal, so the led suit and the trick always
            // start from this center alone.
            Call(manager, "ResetPlayedCardDataCenterList");
            foreach (var data in center)
            {
                holders.Center.AddCard(CardManager.Instance.CreateCard(data, holders.Center.transform, theme));
                // Each center card is recorded under player number 2, the same numbering the trick
                // test uses for players 3, 4 and 1.
                Call(manager, "AddPlayedCardToPlayedCardDataCenterList", 2, data);
            }
            // The selection is computed for the current player, so the user is made current
            // whoever held the turn.
            Set(manager, "_currentPlayer", (int)PlayerId.One);
            // The first center card sets the led suit; an empty center gives NONE, meaning the
            // user leads.
            Set(manager, "_firstPlayedCardType", center.Length > 0 ? (CardType)center[0].Type : CardType.NONE);
            manager.SelectPlayableCards(PlayerId.One);
            return Get<List<Card>>(manager, "_playableCards");
        }

        static string[] Names(List<Card> cards)
        {
            // Sorting by name makes the assertions independent of hand order; names read like
            // club_3.
            return cards.Select(c => c.name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void RoundScoresFollowEachModesBid()
        {
            using (var s = new Session())
            {
                // In Batak, bids of five with 6, 4 and 8 tricks must give 51, -50 and -50, and a
                // pass with no tricks must give 50.
                var batak = StartMatch(s, GameTypeId.Batak);
                Score(batak, PlayerId.One, Bid.Five, 6);
                Score(batak, PlayerId.Two, Bid.Five, 4);
                Score(batak, PlayerId.Three, Bid.Five, 8);
                Score(batak, PlayerId.Four, Bid.PASS, 0);
                Call(batak, "OnSetRoundEndScores");
                Assert.Equal(new[] { 51, -50, -50, 50 }, new[] { PlayerId.One, PlayerId.Two, PlayerId.Three, PlayerId.Four }.Select(p => Player(batak, p).ScoreVm.TurnScoreTotal));

                var ihale = StartMatch(s, GameTypeId.Ihale);
                // Marks player Two as the bid winner, so Two's six is the contract scored against
                // Two's tricks.
                Set(ihale, "_wonPlayerIdForSelectBid", PlayerId.Two);
                // In Ihale the expected totals are 30 for a one with 3 tricks, -60 for the
                // winner's six with 5, -60 for a one with 0, and 50 for a one with 5.
                Score(ihale, PlayerId.One, Bid.One, 3);
                Score(ihale, PlayerId.Two, Bid.Six, 5);
                Score(ihale, PlayerId.Three, Bid.One, 0);
                Score(ihale, PlayerId.Four, Bid.One, 5);
                Call(ihale, "OnSetRoundEndScores");
                Assert.Equal(new[] { 30, -60, -60, 50 }, new[] { PlayerId.One, PlayerId.Two, PlayerId.Three, PlayerId.Four }.Select(p => Player(ihale, p).ScoreVm.TurnScoreTotal));
                // Rescoring the same manager with seven tricks for the winner's six must give 70.
                Score(ihale, PlayerId.Two, Bid.Six, 7);
                Call(ihale, "OnSetRoundEndScores");
                Assert.Equal(70, Player(ihale, PlayerId.Two).ScoreVm.TurnScoreTotal);
            }
        }

        [Fact]
        public void PlayableCardsFollowSuitTrumpWhenVoidAndNoEarlyTrumpLead()
        {
            using (var s = new Session())
            {
                // In this hand spades act as trump. While _kozUsed is false, a lead may not be a
                // spade unless only spades are held. A heart lead allows only heart_9. A diamond
                // lead, with no diamonds held, forces spade_5.
                var batak = StartMatch(s, GameTypeId.Batak);
                var hand = new[] { Data(CardType.Spade, 5), Data(CardType.Heart, 9), Data(CardType.Club, 3) };

                Assert.Equal(new[] { "club_3", "heart_9" }, Names(Deal(batak, hand)));
                Assert.Equal(new[] { "spade_5", "spade_7" }, Names(Deal(batak, new[] { Data(CardType.Spade, 5), Data(CardType.Spade, 7) })));
                Assert.Equal(new[] { "heart_9" }, Names(Deal(batak, hand, Data(CardType.Heart, 2))));
                Assert.Equal(new[] { "spade_5" }, Names(Deal(batak, hand, Data(CardType.Diamond, 2))));
                // The screen marks the others.
                Assert.Contains("hand: spade_5 xheart_9 xclub_3", s.Look());
                // Once trump has been used, every card in the hand may lead.
                Set(batak, "_kozUsed", true);
                Assert.Equal(new[] { "club_3", "heart_9", "spade_5" }, Names(Deal(batak, hand)));

                // İhale's has-upper rule: a follower must beat the top card of the led suit if it can.
                var ihale = StartMatch(s, GameTypeId.Ihale);
                var hearts = new[] { Data(CardType.Heart, 9), Data(CardType.Heart, 12), Data(CardType.Club, 3) };
                DataManagers.Instance.SettingsDataManager.SetUserGameHasUpper(true);
                // With has-upper on and heart 10 led, only heart 12 can beat it, so heart 9 is
                // shut out; with the rule off, both hearts follow suit.
                Assert.Equal(new[] { "heart_12" }, Names(Deal(ihale, hearts, Data(CardType.Heart, 10))));
                DataManagers.Instance.SettingsDataManager.SetUserGameHasUpper(false);
                Assert.Equal(new[] { "heart_12", "heart_9" }, Names(Deal(ihale, hearts, Data(CardType.Heart, 10))));
            }
        }

        [Fact]
        public void TrickGoesToHighestTrumpElseHighestOfLedSuit()
        {
            using (var s = new Session())
            {
                var batak = StartMatch(s, GameTypeId.Batak);
                var hand = new[] { Data(CardType.Club, 3) };
                // Heart 10 is led by player 2. Player 3's club ace is off suit and does not count
                // despite Value 14. Player 4's heart 12 is the highest heart, so 4 collects.
                // Player 1's spade 2 then trumps the trick and takes it.
                Deal(batak, hand, Data(CardType.Heart, 10));
                Call(batak, "AddPlayedCardToPlayedCardDataCenterList", 3, Data(CardType.Club, 1));
                Call(batak, "AddPlayedCardToPlayedCardDataCenterList", 4, Data(CardType.Heart, 12));
                Assert.Equal(4, Call(batak, "GetCollectedPlayerWaiting"));
                Call(batak, "AddPlayedCardToPlayedCardDataCenterList", 1, Data(CardType.Spade, 2));
                Assert.Equal(1, Call(batak, "GetCollectedPlayerWaiting"));
            }
        }

        [Fact]
        public void StarterComesFromTheTwoOfDiamondsAndComputersBidFromTheirHand()
        {
            using (var s = new Session())
            {
                var batak = StartMatch(s, GameTypeId.Batak);
                // The two of diamonds is taken out and put back at one chosen index. Index 0 must
                // give player Four, 27 (inside Two's 26 to 38) Two, and 51 One.
                var deck = DataManagers.Instance.CardDataManager.DataCollection.DataList.Where(c => !(c.Type == (int)CardType.Diamond && c.Id == 2)).ToList();
                var two = DataManagers.Instance.CardDataManager.DataCollection.DataList.Single(c => c.Type == (int)CardType.Diamond && c.Id == 2);
                foreach (var (index, player) in new[] { (0, PlayerId.Four), (27, PlayerId.Two), (51, PlayerId.One) })
                {
                    // Copies the 51-card deck, so each insert starts from the same deck.
                    var withTwo = deck.ToList();
                    withTwo.Insert(index, two);
                    Assert.Equal(player, Call(batak, "GetPlayerIdForInit", withTwo));
                }

                // Player Two holds deck indices 26 to 38: A and K of hearts, the club ace and four
                // spades give 3 + 4 - 2 = 5.
                var hand = new List<CardData> { Data(CardType.Heart, 1), Data(CardType.Heart, 13), Data(CardType.Club, 1), Data(CardType.Spade, 2), Data(CardType.Spade, 3), Data(CardType.Spade, 4), Data(CardType.Spade, 5) };
                // Six low diamonds fill the hand to 13 cards.
                hand.AddRange(new[] { 2, 3, 4, 5, 6, 7 }.Select(i => Data(CardType.Diamond, i)));
                // Thirteen club twos before and twenty-six after are not it; 26 pads put the hand
                // at indices 26 to 38 and 13 more finish the 52-card deck.
                var full = Enumerable.Repeat(Data(CardType.Club, 2), 26).Concat(hand).Concat(Enumerable.Repeat(Data(CardType.Club, 2), 13)).ToList();
                Call(batak, "OnGamePlayAIForSelectBid", full, PlayerId.Two);
                Assert.Equal(Bid.Five, Player(batak, PlayerId.Two).ScoreVm.Bid);
            }
        }

        [Fact]
        public void IhaleBiddingRaisesAndAllPassGivesStarterFour()
        {
            using (var s = new Session())
            {
                var ihale = StartMatch(s, GameTypeId.Ihale);
                // An empty list makes the result of AddSelectedBid depend only on this call:
                // adding Six must leave Six and Five.
                Set(ihale, "_selectedBidList", new List<Bid>());
                Call(ihale, "AddSelectedBid", Bid.Six);
                Assert.Equal(new[] { Bid.Six, Bid.Five }, Get<List<Bid>>(ihale, "_selectedBidList"));
                Player(ihale, PlayerId.One).ScoreVm.Bid = Bid.Five;
                // With those bids listed, a player holding Five must see a bigger bid, and a
                // player who passed must not.
                Assert.Equal(true, Call(ihale, "HasBiggerBidThenPlayer", PlayerId.One));
                Player(ihale, PlayerId.One).ScoreVm.Bid = Bid.PASS;
                Assert.Equal(false, Call(ihale, "HasBiggerBidThenPlayer", PlayerId.One));

                // When every player passes, the starter must end up bidding Four.
                foreach (var id in new[] { PlayerId.One, PlayerId.Two, PlayerId.Three, PlayerId.Four }) Player(ihale, id).ScoreVm.Bid = Bid.PASS;
                int starter = Get<int>(ihale, "_startPlayer");
                // The starter is given a suit in _fakeKozList before trump selection is allowed.
                Get<Dictionary<PlayerId, CardType>>(ihale, "_fakeKozList")[(PlayerId)starter] = CardType.Club;
                Set(ihale, "_allowKozSelect", true);
                // A short wait lets the game act on _allowKozSelect before the bid is checked.
                s.Run("wait 0.1");
                Assert.Equal(Bid.Four, Player(ihale, (PlayerId)starter).ScoreVm.Bid);
            }
        }
    }
}
