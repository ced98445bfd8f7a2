/*
 * Runs bidding and card play for the Ihale mode on top of GameManager. Each round,
 * OnInitForStartGame resets state, builds a weighted deck and starts two coroutines side by side.
 * OnStartSelectBidProcess takes four players through bidding via SelectBidPlayer. SelectKoz polls
 * _allowKozSelect until bidding ends, then settles the winner and the koz card type and starts
 * play. AI bids come from OnGamePlayAIForSelectBid, which reads a 13-card slice of the deck. AI
 * plays come from the OnGetBestPlayCard methods over the list SetPlayableCards builds, and
 * OnSetRoundEndScores scores each player against the winning bid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IhaleGameManager : GameManager
{
    /// <summary>
    /// Player whose bid won; SelectKoz sets it and OnSetRoundEndScores reads it to decide who is
    /// held to their bid.
    /// </summary>
    PlayerId _wonPlayerIdForSelectBid;
    /// <summary>
    /// Set once bidding is over, including any extra turn for PlayerId.One; SelectKoz checks it
    /// every frame until then.
    /// </summary>
    bool _allowKozSelect;
    /// <summary>
    /// Koz card type each AI player chose while bidding, keyed by player; SelectKoz uses the
    /// winner's entry as _koz when an AI wins.
    /// </summary>
    Dictionary<PlayerId, CardType> _fakeKozList;

    #region Override Methods

    protected override void OnGameInit()
    {
        base.OnGameInit();
        InitForStartGame();
    }

    protected override void OnInitForStartGame()
    {
        // Bidding state is cleared before either coroutine starts, because SelectBidPlayer and
        // SelectKoz poll these counters and flags.
        _wonPlayerIdForSelectBid = PlayerId.NONE;
        _selectBidCounter = 0;
        _isPlayerSelectBid = false;
        _selectedBidList = null;

        _allowKozSelect = false;
        _collectedPlayer = -1;
        _collectedPlayerWaiting = -1;
        _wonPlayerList = new List<int>();
        _isNewTurnAfterCollect = false;
        _kozUsed = false;
        _firstPlayedCardType = CardType.NONE;

        // Built fresh each round so SelectKoz reads only entries written during this round's
        // bidding.
        _fakeKozList = new Dictionary<PlayerId, CardType>();

        ResetPlayableCards();
        // Holders are cleared before CreateDeck, which adds newly created card objects to the deck
        // holder.
        CardHolders.Clear();
        KozIconPanelView.SetVisible(false);
        ResetTurnScores();
        InitPlayerBoardViews();

        var deck = CreateDeck();

        DealCards();

        // The first game takes its start player from the deck through GetPlayerIdForInit; each
        // later game moves the start one player on from the previous start.
        if (_currentGameCount == 0)
        {
            _startPlayer = GetPlayerIdForInit(deck).ToInt();
        }
        else
        {
            _startPlayer = GetNextPlayerData(_startPlayer).Id;
        }

        // The two coroutines run at once: bidding advances turn by turn while SelectKoz waits on
        // _allowKozSelect, which is set only by a final bidding turn.
        StartCoroutine(OnStartSelectBidProcess(deck));
        StartCoroutine(SelectKoz());
    }

    protected override List<CardData> OnCreateDeck()
    {
        // Takes the first 52 entries of the card data collection as the source for this deck.
        var cardDataList = DataManagers.Instance.CardDataManager.DataCollection.DataList.GetRange(0, 52);

        // Draws 4 cards from the J, Q, K and A ids; they are inserted at positions 0, 13, 26 and
        // 39 below.
        var highCardDataList = GetCardDataListFromSourceByIdList(new List<int> { CardId.J.ToInt(), CardId.Q.ToInt(),
            CardId.K.ToInt(), CardId.A.ToInt() }, 4, cardDataList);

        var difficultyData = DataManagers.Instance.DifficultyDataManager.GetBatakDifficultyData(false);
        _isBestDifficultySelected = false;

        // Random.Range with int arguments excludes the upper bound, so this yields a card type
        // value from 1 to 4.
        var cardType = (CardType)UnityEngine.Random.Range(1, 5);
        // The A cards and cards of the random type, in counts from the difficulty data, are placed
        // at the front of the list, ahead of the shuffled rest.
        var asCardDataList = GetCardDataListFromSourceById(CardId.A.ToInt(), difficultyData.Count_AS, cardDataList);
        var kozCardDataList = GetCardDataListFromSourceByType(cardType.ToInt(), difficultyData.Count_Koz, cardDataList);

        // Only the remaining source list is shuffled, by sorting on fresh Guids; the A and
        // random-type picks keep their place in front of it.
        cardDataList = cardDataList.OrderBy(x => System.Guid.NewGuid()).ToList();

        List<CardData> deck = asCardDataList.Concat(kozCardDataList).Concat(cardDataList).ToList();

        // The four high cards end up 13 apart; if the deck holds 52 cards, the reversal below puts
        // them at 51, 38, 25 and 12, one in each 13-card block.
        deck.Insert(0, highCardDataList[0]);
        deck.Insert(13, highCardDataList[1]);
        deck.Insert(26, highCardDataList[2]);
        deck.Insert(39, highCardDataList[3]);

        // Reversing moves the A and random-type cards placed first to the tail of the list. That
        // tail is the slice OnGamePlayAIForSelectBid reads for player Id 1, from 52 - 13 * 1 = 39
        // onward.
        deck.Reverse();

        foreach (var cardData in deck)
        {
            // Each card object is created hidden on the Cards_Top layer inside the deck holder and
            // is wired to OnCardClick before the deck is returned.
            var card = CardManager.CreateCard(cardData, CardHolders.Deck.transform,
                DataManagers.Instance.ThemeDataManager.UserDataCollection.UserThemeData.ThemeData);
            card.gameObject.SetActive(false);
            card.SetSortingLayer("Cards_Top");
            CardHolders.Deck.AddCard(card);

            card.OnCardClick += OnCardClick;
        }

        return deck;
    }

    /// <summary>
    /// Builds one string with each card's short log on its own line and writes it as a single
    /// warning.
    /// </summary>
    void ShowLogOnCreateDeck(List<CardData> cardDataList)
    {
        var log = string.Empty;

        foreach (var cardData in cardDataList)
        {
            log += cardData.ToShortLog() + "\n";
        }

        Debug.LogWarning(log);
    }

    /// <summary>
    /// Runs the four bidding turns in order, starting at _startPlayer. An AI player's bid is
    /// computed at once, before SelectBidPlayer's wait, so it sees _selectedBidList as it stands at
    /// that moment. Each wait on _selectBidCounter keeps the next turn from starting until the
    /// previous turn has counted itself.
    /// </summary>
    IEnumerator OnStartSelectBidProcess(List<CardData> deck)
    {
        // A fresh list each round; AddSelectedBid, IsBidSelected and HasBiggerBidThenPlayer all
        // read it.
        _selectedBidList = new List<Bid>();

        var selectBidPlayerId = (PlayerId)_startPlayer;

        if (selectBidPlayerId != PlayerId.One)
        {
            OnGamePlayAIForSelectBid(deck, selectBidPlayerId);
        }

        StartCoroutine(SelectBidPlayer(selectBidPlayerId));

        while (_selectBidCounter < 1)
        {
            yield return null;
        }

        selectBidPlayerId = (PlayerId)GetNextPlayerData(selectBidPlayerId.ToInt()).Id;

        if (selectBidPlayerId != PlayerId.One)
        {
            OnGamePlayAIForSelectBid(deck, selectBidPlayerId);
        }

        StartCoroutine(SelectBidPlayer(selectBidPlayerId));

        while (_selectBidCounter < 2)
        {
            yield return null;
        }

        selectBidPlayerId = (PlayerId)GetNextPlayerData(selectBidPlayerId.ToInt()).Id;

        if (selectBidPlayerId != PlayerId.One)
        {
            OnGamePlayAIForSelectBid(deck, selectBidPlayerId);
        }

        StartCoroutine(SelectBidPlayer(selectBidPlayerId));

        while (_selectBidCounter < 3)
        {
            yield return null;
        }

        selectBidPlayerId = (PlayerId)GetNextPlayerData(selectBidPlayerId.ToInt()).Id;

        if (selectBidPlayerId != PlayerId.One)
        {
            OnGamePlayAIForSelectBid(deck, selectBidPlayerId);
        }

        // Only the fourth turn is flagged as last, so only it can give PlayerId.One an extra turn
        // or release SelectKoz.
        StartCoroutine(SelectBidPlayer(selectBidPlayerId, true));
    }

    /// <summary>
    /// One bidding turn. PlayerId.One answers through the SelectBidPopup and OnSelectBid. Any other
    /// player waits SELECT_BID_TURN_WAIT_TIME and then shows the bid OnGamePlayAIForSelectBid
    /// already stored. Both paths raise _selectBidCounter, which lets OnStartSelectBidProcess go
    /// on.
    /// </summary>
    IEnumerator SelectBidPlayer(PlayerId playerId, bool isLastPlayer = false)
    {
        var playerData = GetPlayerData(playerId.ToInt());

        SetCurrentPlayerBoardView(playerId.ToInt());

        if (playerId == PlayerId.One)
        {
            var selectBidPopupData = new SelectBidPopupData(OnSelectBid, isLastPlayer, _selectedBidList);

            PopupManager.Instance.Show(PopupName.SelectBidPopup.ToString(), selectBidPopupData);

            // OnSelectBid sets this flag when the popup reports a choice.
            while (!_isPlayerSelectBid)
            {
                yield return null;
            }

            _selectBidCounter++;
        }
        else
        {
            // The AI bid was decided before this turn began; the pause only delays showing it.
            yield return new WaitForSeconds(Config.SELECT_BID_TURN_WAIT_TIME);

            var boardView = GetPlayerBoardView(playerId);

            SetPlayerBoardViewData(boardView, playerData, BoardViewInfoState.Bid);

            _selectBidCounter++;
        }

        if (isLastPlayer)
        {
            if (playerId != PlayerId.One)
            {
                // If an AI ends the bidding above PlayerId.One's non-pass bid, PlayerId.One gets
                // one more turn, again flagged as last. The flag is reset first because it is
                // still true from the earlier answer, and the wait above would otherwise end at
                // once.
                if (HasBiggerBidThenPlayer(PlayerId.One))
                {
                    _isPlayerSelectBid = false;

                    StartCoroutine(SelectBidPlayer(PlayerId.One, true));
                }
                else
                {
                    _allowKozSelect = true;
                }
            }
            else
            {
                // A last turn taken by PlayerId.One always ends bidding, so the extra turn happens
                // at most once per round.
                _allowKozSelect = true;
            }
        }
    }

    /// <summary>
    /// Builds the AI bid from the 13 cards at index 52 - 13 * Id; for Id 3 that is indices 13 to
    /// 25.
    /// </summary>
    protected override void OnGamePlayAIForSelectBid(List<CardData> deck, PlayerId playerId)
    {
        var playerData = GetPlayerData(playerId.ToInt());

        var totalAsCount = 0;
        var totalKozCount = 0;
        var totalUpperKozCount = 0;
        var pointForKoz = 0;
        var passPointForKoz = 0;
        int finalPoint;

        // HasUpper also decides which Config maximum caps the bid below.
        var hasUpper = DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.HasUpper;

        var index = 52 - 13 * playerData.Id;
        var list = deck.GetRange(index, 13);

        // The AI's koz is its card type with the highest value total. It is stored before any
        // early return, so SelectKoz finds an entry even when this player passed and later becomes
        // the all-pass fallback winner.
        var fakeKoz = GetFakeKoz(list);

        _fakeKozList[playerId] = fakeKoz;

        var cardTypeTotalValue = GetCardTypeTotalValue(list, fakeKoz);

        // A hand whose koz-type values add up to under 40 passes outright; AddSelectedBid ignores
        // PASS anyway, so nothing is lost by skipping it.
        if (cardTypeTotalValue < 40)
        {
            finalPoint = Bid.PASS.ToInt();
            playerData.ScoreVm.Bid = (Bid)finalPoint;
            return;
        }

        // Counts A and K cards of the other types; within the koz type, this loop only counts
        // cards valued over 10.
        for (var i = 0; i < list.Count; i++)
        {
            var d = list[i];

            if (d.Type != fakeKoz.ToInt())
            {
                if (d.Id == CardId.A.ToInt() || d.Id == CardId.K.ToInt())
                {
                    totalAsCount++;
                }
            }
            else
            {
                if (d.Value > 10)
                {
                    totalKozCount++;
                }
            }
        }

        totalUpperKozCount = list.FindAll(x => x.Type == fakeKoz.ToInt() && x.Value > 10).Count;
        // pointForKoz is the number of koz-type cards, not their value total.
        pointForKoz = list.FindAll(x => x.Type == fakeKoz.ToInt()).Count;

        // Fewer than 5 koz-type cards cost 2 points; otherwise 1.
        if (pointForKoz < 5)
        {
            passPointForKoz = -2;
        }
        else
        {
            passPointForKoz = -1;
        }

        // Example: 3 outside A/K plus 6 koz-type cards gives 3 + 6 - 1 = 8. 2 outside A/K plus 4
        // koz-type cards gives 2 + 4 - 2 = 4, which becomes PASS below.
        finalPoint = totalAsCount + pointForKoz + passPointForKoz;

        if (finalPoint < 5)
        {
            finalPoint = Bid.PASS.ToInt();
        }

        // Random.Range(0, 101) returns 0 to 100. The AI drops a valid bid at odds of 15 in 101
        // when nothing has been bid yet, and 50 in 101 once someone has.
        if (finalPoint != Bid.PASS.ToInt())
        {
            var bidCount = _selectedBidList.FindAll(x => x != Bid.PASS).Count;

            if (bidCount == 0)
            {
                var r = UnityEngine.Random.Range(0, 101) < 15;

                if (r)
                {
                    finalPoint = Bid.PASS.ToInt();
                }
            }
            else
            {
                var r = UnityEngine.Random.Range(0, 101) < 50;

                if (r)
                {
                    finalPoint = Bid.PASS.ToInt();
                }
            }
        }

        // The bid is capped by the Config maximum for the current HasUpper setting. It becomes
        // PASS if that value is already listed, which through AddSelectedBid includes values below
        // the highest listed bid.
        if (finalPoint != Bid.PASS.ToInt())
        {
            if (hasUpper)
            {
                if (finalPoint > Config.MAX_BID_FOR_IHALE_WITH_HASUPPER)
                {
                    finalPoint = Config.MAX_BID_FOR_IHALE_WITH_HASUPPER;
                }
            }
            else
            {
                if (finalPoint > Config.MAX_BID_FOR_IHALE_WITHOUT_HASUPPER)
                {
                    finalPoint = Config.MAX_BID_FOR_IHALE_WITHOUT_HASUPPER;
                }
            }

            if (IsBidSelected((Bid)finalPoint))
            {
                finalPoint = Bid.PASS.ToInt();
            }
        }

        // PASS is recorded only in ScoreVm.Bid, since AddSelectedBid returns early on it.
        AddSelectedBid((Bid)finalPoint);
        playerData.ScoreVm.Bid = (Bid)finalPoint;
    }

    /// <summary>
    /// Linear membership test on _selectedBidList.
    /// </summary>
    bool IsBidSelected(Bid bid)
    {
        foreach (var b in _selectedBidList)
        {
            if (b == bid)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Records a bid and also marks as taken every lower Bid value other than PASS and One through
    /// Four, so IsBidSelected reports those lower values as taken. A PASS returns early and leaves
    /// the list unchanged.
    /// </summary>
    void AddSelectedBid(Bid bid)
    {
        if (bid == Bid.PASS)
        {
            return;
        }

        _selectedBidList.Add(bid);

        // Bid values are compared by their underlying enum numbers; values already listed are
        // skipped here.
        foreach (Bid b in Enum.GetValues(typeof(Bid)))
        {
            if (IsBidSelected(b))
            {
                continue;
            }

            if (b == Bid.PASS)
            {
                continue;
            }

            if (b == Bid.One)
            {
                continue;
            }

            if (b == Bid.Two)
            {
                continue;
            }

            if (b == Bid.Three)
            {
                continue;
            }

            if (b == Bid.Four)
            {
                continue;
            }

            if (b < bid)
            {
                _selectedBidList.Add(b);
            }
        }
    }

    /// <summary>
    /// Sums card values per type and returns the type with the largest total. The comparison is
    /// strict, so on a tie the earlier leader is kept, with Club as the starting choice.
    /// </summary>
    public CardType GetFakeKoz(List<CardData> cardDataList)
    {
        var d = new Dictionary<CardType, int>();

        d[CardType.Club] = GetCardTypeTotalValue(cardDataList, CardType.Club);
        d[CardType.Diamond] = GetCardTypeTotalValue(cardDataList, CardType.Diamond);
        d[CardType.Heart] = GetCardTypeTotalValue(cardDataList, CardType.Heart);
        d[CardType.Spade] = GetCardTypeTotalValue(cardDataList, CardType.Spade);

        var cardType = CardType.Club;
        var max = d[cardType];

        foreach (CardType item in Enum.GetValues(typeof(CardType)))
        {
            if (item == CardType.NONE)
            {
                continue;
            }

            var value = d[item];

            if (value > max)
            {
                max = value;
                cardType = item;
            }
        }

        return cardType;
    }

    /// <summary>
    /// Sum of Value over the cards of one type; 0 when the list holds none of that type.
    /// </summary>
    int GetCardTypeTotalValue(List<CardData> cardDataList, CardType cardType)
    {
        var totalValue = 0;
        var list = cardDataList.FindAll(x => x.Type == cardType.ToInt());

        foreach (var item in list)
        {
            totalValue += item.Value;
        }

        return totalValue;
    }

    /// <summary>
    /// Popup callback for PlayerId.One: stores and shows the bid, records it the same way AI bids
    /// are recorded, then sets the flag SelectBidPlayer waits on.
    /// </summary>
    void OnSelectBid(SelectBidPopupData popupData)
    {
        var playerData = GetPlayerData(PlayerId.One.ToInt());
        playerData.ScoreVm.Bid = popupData.Bid;

        var boardView = GetPlayerBoardView(PlayerId.One);
        SetPlayerBoardViewData(boardView, playerData, BoardViewInfoState.Bid);

        AddSelectedBid(playerData.ScoreVm.Bid);

        _isPlayerSelectBid = true;
    }

    IEnumerator SelectKoz()
    {
        while (!_allowKozSelect)
        {
            yield return null;
        }

        // If every player passed, the start player takes the contract at Bid.Four; otherwise the
        // highest bidder wins.
        if (IsEverybodySelectBidPass())
        {
            _wonPlayerIdForSelectBid = (PlayerId)_startPlayer;
            var p = GetPlayerData(_wonPlayerIdForSelectBid.ToInt());
            p.ScoreVm.Bid = Bid.Four;
        }
        else
        {
            _wonPlayerIdForSelectBid = GetMaxBidPlayerId();
        }

        _currentPlayer = _wonPlayerIdForSelectBid.ToInt();

        // Every other player's bid is set to One, replacing their pass or losing bid for the rest
        // of the round.
        foreach (var p in _playerDataList)
        {
            if (p.Id == _currentPlayer)
            {
                continue;
            }

            p.ScoreVm.Bid = Bid.One;
        }

        // An AI winner gets a 1.1 second pause before its koz appears.
        if (_currentPlayer != PlayerId.One.ToInt())
        {
            yield return new WaitForSeconds(1.1f);
        }

        // PlayerId.One picks koz through the popup, which continues in OnSelectKoz; an AI winner
        // uses the type it stored in _fakeKozList while bidding.
        if (_currentPlayer == PlayerId.One.ToInt())
        {
            var selectKozPopupData = new SelectKozPopupData(OnSelectKoz);

            PopupManager.Instance.Show(PopupName.SelectKozPopup.ToString(), selectKozPopupData);
        }
        else
        {
            _koz = _fakeKozList[(PlayerId)_currentPlayer];

            // Same steps as OnSelectKoz: show the koz icon, set up koz tracking, move cards to the
            // Cards layer, switch board views to game state, then start play after 0.25 seconds.
            SetKozIconPanelViewData(_koz);
            KozIconPanelView.SetVisible(true);

            InitKozPlayedCards(_koz);
            CardHolders.SetSortingLayer("Cards");
            SetPlayerBoardViews(BoardViewInfoState.Game);

            StartCoroutine(WaitForGameStep(GameStep.Start, 0.25f));
        }
    }

    /// <summary>
    /// Popup result for PlayerId.One; repeats the steps of the AI branch at the end of SelectKoz.
    /// </summary>
    void OnSelectKoz(SelectKozPopupData selectKozPopupData)
    {
        _koz = selectKozPopupData.Koz;

        KozIconPanelView.SetVisible(true);
        SetKozIconPanelViewData(_koz);

        InitKozPlayedCards(_koz);
        CardHolders.SetSortingLayer("Cards");

        SetPlayerBoardViews(BoardViewInfoState.Game);

        StartCoroutine(WaitForGameStep(GameStep.Start, 0.25f));
    }

    /// <summary>
    /// True only when every player's ScoreVm.Bid is PASS, including PlayerId.One's popup choice.
    /// </summary>
    bool IsEverybodySelectBidPass()
    {
        var isPass = true;

        foreach (var p in _playerDataList)
        {
            if (p.ScoreVm.Bid != Bid.PASS)
            {
                isPass = false;
                break;
            }
        }

        return isPass;
    }

    /// <summary>
    /// Builds the legal list for the current player. With three cards already down it picks with
    /// the last-player logic, otherwise with the general logic.
    /// </summary>
    protected override void OnGamePlayAI()
    {
        SetPlayableCards((PlayerId)_currentPlayer);

        Card card = null;

        if (_playedPlayerCount == 3)
        {
            card = GetBestPlayCardForLastPlayer(_playableCards);
        }
        else
        {
            card = GetBestPlayCard(_playableCards);
        }

        PlayCard(card, Holder.Center, CardState.Open, CardState.Open, 0.5f, 0.25f);
    }

    /// <summary>
    /// Picks the card for the last play of a trick. The card to beat is the highest koz in the
    /// center if any koz was played, else the highest card of the led type. Find and the loops go
    /// in hand order, so a winning pick is the first card that beats it, not necessarily the
    /// smallest.
    /// </summary>
    protected override Card OnGetBestPlayCardForLastPlayer(List<Card> sourceList)
    {
        Card card = null;

        var hasKozInCenter = HasKozInThePlayedCardDataCenterList();
        var keyCardType = hasKozInCenter ? _koz : _firstPlayedCardType;

        var maxPlayedCardData = GetMaxPlayedCardFromCenter(keyCardType);
        var maxCardData = maxPlayedCardData.CardData;

        if (hasKozInCenter)
        {
            if (_firstPlayedCardType == _koz)
            {
                card = sourceList.Find(x => x.Data.Type == _koz.ToInt());

                if (card != null)
                {
                    foreach (var c in sourceList)
                    {
                        if (c.Data.Type == _koz.ToInt() && c.Data.Value > maxCardData.Value)
                        {
                            card = c;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Koz is down but another type was led, so a led-type card cannot win and the
                // first one is thrown. Without one, a koz card that beats the center koz is
                // preferred, else the first koz card.
                card = sourceList.Find(x => x.Data.Type == _firstPlayedCardType.ToInt());

                if (card == null)
                {
                    card = sourceList.Find(x => x.Data.Type == _koz.ToInt());

                    if (card != null)
                    {
                        foreach (var c in sourceList)
                        {
                            if (c.Data.Type == _koz.ToInt() && c.Data.Value > maxCardData.Value)
                            {
                                card = c;
                                break;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // No koz in the center: play the first led-type card that beats the top led card, else
            // any led-type card, else the first koz card, which wins since no koz is down.
            card = sourceList.Find(x => x.Data.Type == _firstPlayedCardType.ToInt());

            if (card != null)
            {
                foreach (var c in sourceList)
                {
                    if (c.Data.Type == _firstPlayedCardType.ToInt() && c.Data.Value > maxCardData.Value)
                    {
                        card = c;
                        break;
                    }
                }
            }

            if (card == null)
            {
                card = sourceList.Find(x => x.Data.Type == _koz.ToInt());
            }
        }

        // Nothing matched: throw the lowest-valued card, breaking ties by type.
        if (card == null)
        {
            sourceList = sourceList.OrderBy(x => x.Data.Value).ThenBy(x => x.Data.Type).ToList();
            card = sourceList[0];
        }

        return card;
    }

    protected override Card OnGetBestPlayCard(List<Card> sourceList)
    {
        Card card = null;

        // Leading: among the types held, lead the biggest card of the first type for which
        // IsAllBiggerCardsInThePool holds. The _kozPlayedCards check comes after the loop, so a
        // marked type sends the choice to the fallback rather than to the next type.
        if (_firstPlayedCardType == CardType.NONE)
        {
            var d = new Dictionary<CardType, int>();

            foreach (CardType cardType in Enum.GetValues(typeof(CardType)))
            {
                if (cardType == CardType.NONE)
                {
                    continue;
                }

                var count = sourceList.FindAll(x => x.Data.Type == cardType.ToInt()).Count;

                if (count > 0)
                {
                    d[cardType] = count;
                }
            }

            foreach (KeyValuePair<CardType, int> entry in d)
            {
                var targetCard = GetBiggestCardForCardType(sourceList, entry.Key);

                if (targetCard != null && IsAllBiggerCardsInThePool(targetCard))
                {
                    card = targetCard;
                    break;
                }
            }

            if (card != null)
            {
                if (_kozPlayedCards.ContainsKey((CardType)card.Data.Type) && _kozPlayedCards[(CardType)card.Data.Type])
                {
                    card = null;
                }
            }

            if (card == null)
            {
                // Fallback leads the first card of the type with the fewest cards; holding 5
                // spades, 2 hearts and 4 clubs, this leads the first heart in the hand.
                var minKeyValueItem = d.OrderBy(x => x.Value).First();

                card = sourceList.Find(x => x.Data.Type == minKeyValueItem.Key.ToInt());
            }
        }
        else
        {
            // Following with the led type: play its biggest card when IsAllBiggerCardsInThePool
            // holds for it, else its smallest.
            var biggestCard = GetBiggestCardForCardType(sourceList, _firstPlayedCardType);

            if (biggestCard != null)
            {
                if (IsAllBiggerCardsInThePool(biggestCard))
                {
                    card = biggestCard;
                }
                else
                {
                    card = GetSmallestCardForCardType(sourceList, _firstPlayedCardType);
                }
            }
            else
            {
                // Without the led type: if no koz-type card is in _playedCardDataPoolList yet,
                // play the smallest koz. Otherwise play the biggest koz when
                // IsAllBiggerCardsInThePool holds for it, else the smallest koz.
                var hasKozInPool = _playedCardDataPoolList.Find(x => x.CardData.Type == _koz.ToInt()) != null;

                if (!hasKozInPool)
                {
                    card = GetSmallestCardForCardType(sourceList, _koz);
                }

                if (card == null)
                {
                    var kozCard = GetBiggestCardForCardType(sourceList, _koz);

                    if (kozCard != null)
                    {
                        if (IsAllBiggerCardsInThePool(kozCard))
                        {
                            card = kozCard;
                        }
                        else
                        {
                            card = GetSmallestCardForCardType(sourceList, _koz);
                        }
                    }
                }
            }

            // With neither the led type nor koz, throw the lowest-valued card.
            if (card == null)
            {
                sourceList = sourceList.OrderBy(x => x.Data.Value).ThenBy(x => x.Data.Type).ToList();
                card = sourceList[0];
            }
        }

        return card;
    }

    protected override void OnSelectPlayableCards(PlayerId playerId)
    {
        SetPlayableCards(playerId);
    }

    /// <summary>
    /// Rebuilds _playableCards for the current holder. _kozUsed decides what may be led. Followers
    /// must play the led type, and with HasUpper a higher one when they hold it; a player without
    /// the led type turns to koz. Every branch ends with the whole hand when nothing qualifies, so
    /// a non-empty hand never gets an empty list.
    /// </summary>
    void SetPlayableCards(PlayerId playerId)
    {
        _playableCards = new List<Card>();

        var currentPlayerCardHolder = GetCurrentPlayerCardHolder();
        var centerHolder = CardHolders.Center;

        // Either value is null when the center holds no card of that type; every use below checks
        // for that.
        var maxPlayedKozCard = GetMaxPlayedCardFromCenter(_koz);
        var maxPlayedFirstTypeCard = GetMaxPlayedCardFromCenter(_firstPlayedCardType);

        var isCenterEmpty = centerHolder.Cards.Count == 0;
        var hasKozInCenter = HasKozInThePlayedCardDataCenterList();

        // Once koz has been used, a leader may play any card.
        if (_kozUsed)
        {
            if (isCenterEmpty)
            {
                foreach (var card in currentPlayerCardHolder.Cards)
                {
                    AddPlayableCard(card);
                }

                return;
            }

            // Koz led: a koz card above the highest koz in the center is required if held;
            // otherwise any koz; with no koz at all, any card.
            if (_firstPlayedCardType == _koz)
            {
                var hasBiggerType = false;
                var sameTypeNotBiggerList = new List<Card>();

                foreach (var card in currentPlayerCardHolder.Cards)
                {
                    if (card.Data.Type == _firstPlayedCardType.ToInt())
                    {
                        if (maxPlayedKozCard != null)
                        {
                            if (card.Data.Value > maxPlayedKozCard.CardData.Value)
                            {
                                AddPlayableCard(card);
                                hasBiggerType = true;
                            }
                            else
                            {
                                sameTypeNotBiggerList.Add(card);
                            }
                        }
                        else
                        {
                            AddPlayableCard(card);
                        }
                    }
                }

                if (!hasBiggerType && sameTypeNotBiggerList.Count > 0)
                {
                    foreach (var card in sameTypeNotBiggerList)
                    {
                        AddPlayableCard(card);
                    }
                }

                if (_playableCards.Count == 0)
                {
                    foreach (var card in currentPlayerCardHolder.Cards)
                    {
                        AddPlayableCard(card);
                    }
                }
            }
            else
            {
                // HasUpper on: if a koz already sits in the center, any led-type card may follow.
                // Otherwise a led-type card above the current top is required when held, else any
                // led-type card. HasUpper off: any led-type card.
                if (DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.HasUpper)
                {
                    if (hasKozInCenter)
                    {
                        foreach (var card in currentPlayerCardHolder.Cards)
                        {
                            if (card.Data.Type == _firstPlayedCardType.ToInt())
                            {
                                AddPlayableCard(card);
                            }
                        }
                    }
                    else
                    {
                        var hasBiggerType = false;
                        var sameTypeNotBiggerList = new List<Card>();

                        foreach (var card in currentPlayerCardHolder.Cards)
                        {
                            if (card.Data.Type == _firstPlayedCardType.ToInt())
                            {
                                if (maxPlayedFirstTypeCard != null)
                                {
                                    if (card.Data.Value > maxPlayedFirstTypeCard.CardData.Value && !hasKozInCenter)
                                    {
                                        AddPlayableCard(card);
                                        hasBiggerType = true;
                                    }
                                    else
                                    {
                                        sameTypeNotBiggerList.Add(card);
                                    }
                                }
                                else
                                {
                                    AddPlayableCard(card);
                                }
                            }
                        }

                        if (!hasBiggerType && sameTypeNotBiggerList.Count > 0)
                        {
                            foreach (var card in sameTypeNotBiggerList)
                            {
                                AddPlayableCard(card);
                            }
                        }
                    }
                }
                else
                {
                    foreach (var card in currentPlayerCardHolder.Cards)
                    {
                        if (IsCardTypeSameWithFirstPlayed(card))
                        {
                            AddPlayableCard(card);
                        }
                    }
                }

                // Out of the led type: koz cards above the center's top koz if held, else any koz,
                // else the whole hand.
                if (_playableCards.Count == 0)
                {
                    var hasBiggerType = false;
                    var kozTypeNotBiggerList = new List<Card>();

                    foreach (var card in currentPlayerCardHolder.Cards)
                    {
                        if (IsCardTypeSameWithKoz(card))
                        {
                            if (maxPlayedKozCard != null)
                            {
                                if (card.Data.Value > maxPlayedKozCard.CardData.Value)
                                {
                                    AddPlayableCard(card);
                                    hasBiggerType = true;
                                }
                                else
                                {
                                    kozTypeNotBiggerList.Add(card);
                                }
                            }
                            else
                            {
                                AddPlayableCard(card);
                            }
                        }
                    }

                    if (!hasBiggerType && kozTypeNotBiggerList.Count > 0)
                    {
                        foreach (var card in kozTypeNotBiggerList)
                        {
                            AddPlayableCard(card);
                        }
                    }

                    if (_playableCards.Count == 0)
                    {
                        foreach (var card in currentPlayerCardHolder.Cards)
                        {
                            AddPlayableCard(card);
                        }
                    }
                }
            }
        }
        else
        {
            // Before koz has been used, a leader must avoid koz-type cards unless the hand holds
            // nothing else; a hand of only koz cards gets the full hand.
            if (isCenterEmpty)
            {
                foreach (var card in currentPlayerCardHolder.Cards)
                {
                    if (IsCardTypeDifferentFromKoz(card))
                    {
                        AddPlayableCard(card);
                    }
                }

                if (_playableCards.Count == 0)
                {
                    foreach (var card in currentPlayerCardHolder.Cards)
                    {
                        AddPlayableCard(card);
                    }
                }

                return;
            }

            // Following before koz is used applies the same led-type rules as after it.
            if (DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.HasUpper)
            {
                if (hasKozInCenter)
                {
                    foreach (var card in currentPlayerCardHolder.Cards)
                    {
                        if (card.Data.Type == _firstPlayedCardType.ToInt())
                        {
                            AddPlayableCard(card);
                        }
                    }
                }
                else
                {
                    var hasBiggerType = false;
                    var sameTypeNotBiggerList = new List<Card>();

                    foreach (var card in currentPlayerCardHolder.Cards)
                    {
                        if (card.Data.Type == _firstPlayedCardType.ToInt())
                        {
                            if (maxPlayedFirstTypeCard != null)
                            {
                                if (card.Data.Value > maxPlayedFirstTypeCard.CardData.Value)
                                {
                                    AddPlayableCard(card);
                                    hasBiggerType = true;
                                }
                                else
                                {
                                    sameTypeNotBiggerList.Add(card);
                                }
                            }
                            else
                            {
                                AddPlayableCard(card);
                            }
                        }
                    }

                    if (!hasBiggerType && sameTypeNotBiggerList.Count > 0)
                    {
                        foreach (var card in sameTypeNotBiggerList)
                        {
                            AddPlayableCard(card);
                        }
                    }
                }
            }
            else
            {
                foreach (var card in currentPlayerCardHolder.Cards)
                {
                    if (IsCardTypeSameWithFirstPlayed(card))
                    {
                        AddPlayableCard(card);
                    }
                }
            }

            // Out of the led type before koz is used, only koz cards above the center's top koz
            // are offered, or any koz when none is in the center. A lower koz is not offered; if
            // nothing qualifies, the full hand is.
            if (_playableCards.Count == 0)
            {
                foreach (var card in currentPlayerCardHolder.Cards)
                {
                    if (IsCardTypeSameWithKoz(card))
                    {
                        if (maxPlayedKozCard != null)
                        {
                            if (card.Data.Value > maxPlayedKozCard.CardData.Value)
                            {
                                AddPlayableCard(card);
                            }
                        }
                        else
                        {
                            AddPlayableCard(card);
                        }
                    }
                }

                if (_playableCards.Count == 0)
                {
                    foreach (var card in currentPlayerCardHolder.Cards)
                    {
                        AddPlayableCard(card);
                    }
                }
            }
        }
    }

    #endregion

    #region Score

    /// <summary>
    /// The bid winner earns TurnScore * 10 on reaching the bid and loses bid * 10 otherwise. Any
    /// other player earns TurnScore * 10 with a TurnScore above 0 and loses the winner's bid * 10
    /// otherwise. Example: a winner bidding 7 with TurnScore 8 gets +80, with 6 gets -70; another
    /// player with 0 also gets -70.
    /// </summary>
    protected override void OnSetRoundEndScores()
    {
        foreach (var p in _playerDataList)
        {
            int score = 0;

            if (p.Id == _wonPlayerIdForSelectBid.ToInt())
            {
                if (p.ScoreVm.TurnScore >= p.ScoreVm.Bid.ToInt())
                {
                    score = p.ScoreVm.TurnScore * 10;
                }
                else
                {
                    score = -(p.ScoreVm.Bid.ToInt() * 10);
                }
            }
            else
            {
                if (p.ScoreVm.TurnScore > 0)
                {
                    score = p.ScoreVm.TurnScore * 10;
                }
                else
                {
                    var bidWinner = GetPlayerData(_wonPlayerIdForSelectBid.ToInt());
                    score = -(bidWinner.ScoreVm.Bid.ToInt() * 10);
                }
            }

            // TurnScoreTotal holds only this round's change; TotalScore adds it across rounds.
            p.ScoreVm.TurnScoreTotal = score;
            p.ScoreVm.TotalScore += score;
        }
    }

    /// <summary>
    /// True when the player made a real bid and some listed bid is above it; a PASS is never
    /// outbid. Since AddSelectedBid fills in only lower values, any higher listed value means a
    /// higher bid was placed.
    /// </summary>
    bool HasBiggerBidThenPlayer(PlayerId playerId)
    {
        var p = GetPlayerData(playerId.ToInt());

        var bid = p.ScoreVm.Bid;

        if (bid == Bid.PASS)
        {
            return false;
        }

        foreach (var b in _selectedBidList)
        {
            if (b > bid)
            {
                return true;
            }
        }

        return false;
    }

    #endregion
}
