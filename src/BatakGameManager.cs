/*
 * Runs one round of Batak on top of GameManager. OnInitForStartGame resets the per-round state
 * with spades as koz, builds and deals the deck, picks the starting seat and starts the bidding
 * coroutine. Bidding takes four seats in turn from _startPlayer through GetNextPlayerData, and
 * OnStartSelectBidProcess polls _selectBidCounter, which SelectBidPlayer raises once a popup
 * answer or an AI bid arrives. During play, SetPlayableCards narrows the current hand by lead suit
 * and koz, and the AI picks from _playableCards with OnGetBestPlayCard or, for the fourth card of
 * a trick, OnGetBestPlayCardForLastPlayer. OnSetRoundEndScores then turns each player's TurnScore
 * and bid into points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class BatakGameManager : GameManager
{
    protected override void OnGameInit()
    {
        base.OnGameInit();

        // Starts the first round right after the base initialisation.
        this.InitForStartGame();
    }

    protected override void OnInitForStartGame()
    {
        // -1 marks that no player is set yet for these collect fields.
        _collectedPlayer = -1;
        _collectedPlayerWaiting = -1;

        // The bidding coroutines poll this counter and flag, so both must be zeroed before
        // OnStartSelectBidProcess starts at the end of this method.
        _selectBidCounter = 0;
        _isPlayerSelectBid = false;
        _selectedBidList = null;
        _wonPlayerList = new List<int>();

        _isNewTurnAfterCollect = false;

        // Koz is fixed to spades for every round; the koz tracking below, the deck built by
        // CreateDeck and the AI bid estimate all read _koz, so it must be set first.
        _koz = CardType.Spade;
        _kozUsed = false;

        // NONE tells OnGetBestPlayCard that no card has led the trick yet.
        _firstPlayedCardType = CardType.NONE;

        InitKozPlayedCards(_koz);
        ResetPlayableCards();

        // The holders are emptied before CreateDeck fills the deck holder with new card objects.
        this.CardHolders.Clear();

        this.KozIconPanelView.SetVisible(false);

        ResetTurnScores();
        InitPlayerBoardViews();

        // The returned list keeps the deck order; OnGamePlayAIForSelectBid later slices it by
        // player id to read each AI hand.
        List<CardData> deck = CreateDeck();
        DealCards();

        //First game gets the first player from the deck, otherwise the player after last game startPlayer
        if (_currentGameCount == 0)
        {
            _startPlayer = (int)GetPlayerIdForInit(deck);
            _currentPlayer = _startPlayer;
        }
        else
        {
            // The seat after last round's starter becomes both the current and the start player,
            // so the opening seat moves by one each round.
            _currentPlayer = GetNextPlayerData(_startPlayer).Id;
            _startPlayer = _currentPlayer;
        }

        // Bidding runs as a coroutine; play begins only when the last bidder triggers
        // GameStep.Start in SelectBidPlayer.
        StartCoroutine(OnStartSelectBidProcess(deck));
    }

    protected override List<CardData> OnCreateDeck()
    {
        //Create main deck list
        var deckDataList = DataManagers.Instance.CardDataManager.DataCollection.DataList.GetRange(0, 52);

        //Set specific cards to bottom of the deck
        DifficultyData difficultyData = DataManagers.Instance.DifficultyDataManager.GetBatakDifficultyData(false);
        // The bottom-card counts come from the non-best difficulty entry, and this flag records
        // that choice.
        _isBestDifficultySelected = false;

        // Takes Count_AS cards with the ace id and Count_Koz cards of the koz suit from the 52
        // cards; they are placed ahead of the shuffled cards below.
        var aceCardBottomList = this.GetCardDataListFromSourceById((int)CardId.A, difficultyData.Count_AS, deckDataList);
        var kozCardBottomList = this.GetCardDataListFromSourceByType((int)_koz, difficultyData.Count_Koz, deckDataList);

        // Ordering by a fresh Guid for each element shuffles the list randomly.
        deckDataList = deckDataList.OrderBy(a => Guid.NewGuid()).ToList();
        var newDeckDataList = aceCardBottomList.Concat(kozCardBottomList).Concat(deckDataList).ToList();
        // Reversing moves the chosen aces and koz cards to the end of the list, and cards are
        // created and added to the deck holder in this same order.
        newDeckDataList.Reverse();

        foreach (var cardData in newDeckDataList)
        {
            //Create card GameObject
            var card = this.CardManager.CreateCard(
                cardData,
                this.CardHolders.Deck.transform,
                DataManagers.Instance.ThemeDataManager.UserDataCollection.UserThemeData.ThemeData
            );
            //Set card inactive and add to deck in hierarchy
            card.gameObject.SetActive(false);
            // Cards_Top keeps the cards drawn on top during bidding; SelectBidPlayer moves every
            // holder back to Cards once the last bid is in.
            card.SetSortingLayer("Cards_Top");
            this.CardHolders.Deck.AddCard(card);
            //Set delegate
            card.OnCardClick += this.OnCardClick;
        }

        // The returned order matches the order the cards were added to the deck holder.
        return newDeckDataList;
    }

    /// <summary>
    /// Builds one warning with a short log line per card, in list order, for inspecting a created
    /// deck.
    /// </summary>
    private void ShowLogOnCreateDeck(List<CardData> cardDataList)
    {
        string debugMessageString = string.Empty;
        foreach (var item in cardDataList)
        {
            debugMessageString +=  item.ToShortLog() + "\n";
        }
        Debug.LogWarning(debugMessageString);
    }

    /// <summary>
    /// Drives the four bids in seat order from _startPlayer. For each seat it first lets the AI
    /// compute a bid (skipped for the human seat), starts SelectBidPlayer, then waits a frame at a
    /// time until _selectBidCounter equals the number of finished bids, so two bids never run at
    /// once.
    /// </summary>
    private System.Collections.IEnumerator OnStartSelectBidProcess(List<CardData> deck)
    {
        // A fresh list each round is handed to the human player's bid popup.
        _selectedBidList = new List<Bid>();

        PlayerId selectBidPlayerId = (PlayerId)_startPlayer;

        if (selectBidPlayerId != PlayerId.One)
        {
            // The AI bid is stored on the player's score model before SelectBidPlayer shows it.
            OnGamePlayAIForSelectBid(deck, selectBidPlayerId);
        }

        StartCoroutine(SelectBidPlayer(selectBidPlayerId));

        // One frame per loop until this seat's SelectBidPlayer increments the counter.
        while (_selectBidCounter < 1)
        {
            yield return null;
        }

        selectBidPlayerId = (PlayerId)GetNextPlayerData((int)selectBidPlayerId).Id;
        if (selectBidPlayerId != PlayerId.One)
        {
            OnGamePlayAIForSelectBid(deck, selectBidPlayerId);
        }

        StartCoroutine(SelectBidPlayer(selectBidPlayerId));

        while (_selectBidCounter < 2)
        {
            yield return null; 
        }

        selectBidPlayerId = (PlayerId)GetNextPlayerData((int)selectBidPlayerId).Id;
        if (selectBidPlayerId != PlayerId.One)
        {
            OnGamePlayAIForSelectBid(deck, selectBidPlayerId);
        }

        StartCoroutine(SelectBidPlayer(selectBidPlayerId));

        while (_selectBidCounter < 3)
        {
            yield return null;
        }
        selectBidPlayerId = (PlayerId)GetNextPlayerData((int)selectBidPlayerId).Id;

        if (selectBidPlayerId != PlayerId.One)
        {
            OnGamePlayAIForSelectBid(deck, selectBidPlayerId);
        }

        // Only the fourth bidder is flagged as last, which closes bidding and starts the game
        // step.
        StartCoroutine(SelectBidPlayer(selectBidPlayerId, true));
    }

    /// <summary>
    /// Highlights the bidding seat and waits for its bid. The human seat opens a popup with
    /// OnSelectBid as callback and waits for that callback to set _isPlayerSelectBid; an AI seat
    /// waits SELECT_BID_TURN_WAIT_TIME and then shows the bid already computed. Either way the
    /// counter rises by exactly one, which releases OnStartSelectBidProcess.
    /// </summary>
    private System.Collections.IEnumerator SelectBidPlayer(PlayerId playerId, bool isLastPlayer = false)
    {
        PlayerData playerData = this.GetPlayerData((int)playerId);

        //Set current user
        this.SetCurrentPlayerBoardView((int)playerId);

        if (playerId == PlayerId.One)
        {
            //Open select bid popup
            SelectBidPopupData selectBidPopupData = new SelectBidPopupData(OnSelectBid, isLastPlayer, _selectedBidList);
            PopupManager.Instance.Show(PopupName.SelectBidPopup.ToString(), selectBidPopupData);
            
            // The flag is reset only in OnInitForStartGame, so this wait relies on the human seat
            // bidding once per round.
            while (_isPlayerSelectBid == false)
            {
                yield return null; 
            }

            _selectBidCounter += 1;
        }
        //AI select bid
        else
        {
            yield return new WaitForSeconds(Config.SELECT_BID_TURN_WAIT_TIME);
            //Set player bid 
            this.SetPlayerBoardViewData(
                this.GetPlayerBoardView(playerId),
                playerData,
                BoardViewInfoState.Bid);

            _selectBidCounter += 1;
        }

        if (isLastPlayer)
        {
            // Bidding is over: the holders leave Cards_Top, the board views switch to game info
            // after one second, and GameStep.Start follows through WaitForGameStep with a
            // one-second delay.
            this.CardHolders.SetSortingLayer("Cards");
            StartCoroutine(WaitForSetPlayerBoardViews());
            StartCoroutine(WaitForGameStep(GameStep.Start, 1.0f));
        }
    }

    /// <summary>
    /// The delay keeps the last bid visible for a second before the board views show the game
    /// state.
    /// </summary>
    private System.Collections.IEnumerator WaitForSetPlayerBoardViews()
    {
        yield return new WaitForSeconds(1.0f);
        this.SetPlayerBoardViews(BoardViewInfoState.Game);
    }

    /// <summary>
    /// Popup callback for the human bid: it records the chosen bid on player One, shows it on the
    /// board, and sets the flag that SelectBidPlayer waits on.
    /// </summary>
    private void OnSelectBid(SelectBidPopupData popupData)
    {
        // Hides the koz icon and sets it to spades, matching the fixed _koz.
        this.KozIconPanelView.SetVisible(false);
        this.SetKozIconPanelViewData(CardType.Spade);

        PlayerData playerData = this.GetPlayerData((int)PlayerId.One);
        playerData.ScoreVm.Bid = popupData.Bid;
      
        //Set bid
        this.SetPlayerBoardViewData(
            this.GetPlayerBoardView(PlayerId.One),
            playerData,
            BoardViewInfoState.Bid);

        _isPlayerSelectBid = true;
    }

    /// <summary>
    /// Estimates an AI bid from 13 cards: the non-koz aces and kings plus all koz cards, minus 2
    /// with fewer than five koz and minus 1 otherwise. Example: 3 non-koz A/K and 4 koz give 3 + 4
    /// - 2 = 5.
    /// </summary>
    protected override void OnGamePlayAIForSelectBid(List<CardData> deck, PlayerId playerId)
    {
        PlayerData playerData = this.GetPlayerData((int)playerId);
        
        int cardCountA = 0;
        int cardCountKoz = 0;
        int cardCountKozOver10 = 0;

        int sumResult = 0;

        int difVal = 0;

        // The hand is the 13 deck-list entries starting at 52 - 13 * Id; for example, id 2 reads
        // entries 26 to 38.
        int startIndex = 52 - 13 * playerData.Id;

        List<CardData> cardList = deck.GetRange(startIndex, 13);

        foreach (var element in cardList)
        {
            // Kings count together with aces, but only outside the koz suit.
            if (element.Type != (int)_koz)
            {
                if (element.Id == (int)CardId.A || element.Id == (int)CardId.K)
                {
                    cardCountA += 1;
                }
            }
            else
            {
                if (element.Value > 10)
                {
                    cardCountKoz += 1;
                }
            }
        }

        cardCountKozOver10 = cardList.FindAll(x => x.Type == (int)_koz && x.Value > 10).Count;

        var kozList = cardList.FindAll(x => x.Type == (int)_koz);
        int kozCount = kozList.Count;

        if (kozCount < 5)
        {
            difVal = -2;
        }
        else
        {
            difVal = -1;
        }


        sumResult = cardCountA + kozCount + difVal;

        //if choise is pass
        if (sumResult == (int)Bid.PASS)
        {
            // If the estimate lands on the PASS value, a hand holding at least one ace bids its
            // ace count instead.
            int tmpCountA = cardList.FindAll(x => x.Id == (int)CardId.A).Count;
            if(tmpCountA > 0)
            {
                sumResult = tmpCountA;
            }
        }

        // A negative estimate is raised to 1; for example, no A/K and one koz give 0 + 1 - 2 = -1.
        if (sumResult < 0)
        {
            sumResult = 1;
        }

        // The sum is cast straight to Bid, so it is used as the enum's numeric value.
        playerData.ScoreVm.Bid = (Bid)sumResult;
    }

    /// <summary>
    /// Plays one card for the AI seat in _currentPlayer: it rebuilds _playableCards for that seat,
    /// then picks one of them.
    /// </summary>
    protected override void OnGamePlayAI()
    {
        SetPlayableCards((PlayerId)_currentPlayer);
        Card card = null;

        // With three cards already in the trick this is the last play, so the choice can react to
        // every card in the center.
        if (_playedPlayerCount == 3)
        {
            card = GetBestPlayCardForLastPlayer(_playableCards);
        }
        else
        {
            card = GetBestPlayCard(_playableCards);
        }

        this.PlayCard(card, Holder.Center, CardState.Open, CardState.Open, 0.5f, 0.25f, null, null);
    }

    /// <summary>
    /// Picks the fourth card of a trick. While AllowPlayBestCard holds, it targets the suit that
    /// currently wins the center (koz if any koz was played, else the lead suit) and compares
    /// against the highest center card of that suit.
    /// </summary>
    protected override Card OnGetBestPlayCardForLastPlayer(List<Card> sourceList)
    {
        Card card = null;

        // Once more tricks would push the score out of the bid range, the smallest card is dumped
        // instead.
        if (!this.AllowPlayBestCard())
        {
            return this.GetSmallestCard(sourceList);
        }

        bool hasKozInThePlayedCardDataCenterList = this.HasKozInThePlayedCardDataCenterList();
        CardType cardTypeForSearch = hasKozInThePlayedCardDataCenterList ? _koz : _firstPlayedCardType;

        CardData maxPlayedCard = this.GetMaxPlayedCardFromCenter(cardTypeForSearch).CardData;

        //has Koz
        if (hasKozInThePlayedCardDataCenterList)
        {
            //is first card played koz too
            if (_firstPlayedCardType == _koz)
            {
                // Koz led: start from the first koz in hand and switch to the first koz, in hand
                // order, that beats the center maximum; if none does, the first koz is kept even
                // though it loses.
                card = sourceList.Find(x => x.Data.Type == (int)_koz);

                if (card != null)
                {
                    foreach (var element in sourceList)
                    {
                        if (element.Data.Type == (int)_koz && element.Data.Value > maxPlayedCard.Value)
                        {
                            card = element;
                            break;
                        }
                    }
                }

            }
            else
            {
                // A koz was played on a non-koz lead, so a lead-suit card cannot win and the first
                // one found is played; only without the lead suit does it trump, preferring the
                // first koz above the highest center koz.
                card = sourceList.Find(x => x.Data.Type == (int)_firstPlayedCardType);
                if (card == null)
                {
                    card = sourceList.Find(x => x.Data.Type == (int)_koz);
                    if (card != null)
                    {
                        foreach (var element in sourceList)
                        {
                            if (element.Data.Type == (int)_koz && element.Data.Value > maxPlayedCard.Value)
                            {
                                card = element;
                                break;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // No koz in the center: play the first lead-suit card that beats the highest lead-suit
            // card, else the first lead-suit card; without the lead suit, the first koz takes the
            // trick.
            card = sourceList.Find(x => x.Data.Type == (int)_firstPlayedCardType);
            if (card != null)
            {
                foreach (var element in sourceList)
                {
                    if (element.Data.Type == (int)_firstPlayedCardType && element.Data.Value > maxPlayedCard.Value)
                    {
                        card = element;
                        break;
                    }
                }
            }

            if (card == null)
            {
                card = sourceList.Find(x => x.Data.Type == (int)_koz);
            }


        }

        // Nothing matched: play the lowest-value card, with ties broken by suit.
        if (card == null)
        {
            sourceList = sourceList.OrderBy(x => x.Data.Value).ThenBy(x => x.Data.Type).ToList();
            card = sourceList[0];
        }

        return card;
    }

    /// <summary>
    /// Chooses a card for the first to third plays of a trick from sourceList, which
    /// SetPlayableCards has already filtered; below the bid range it leads or follows to win, and
    /// past it AllowPlayBestCard makes it dump the smallest card.
    /// </summary>
    protected override Card OnGetBestPlayCard(List<Card> sourceList)
    {
        Card card = null;

        if (!this.AllowPlayBestCard())
        {
            return this.GetSmallestCard(sourceList);
        }

        // Leading the trick: count the cards held per suit, then for each suit try its biggest
        // card and take the first one that IsAllBiggerCardsInThePool accepts.
        if (_firstPlayedCardType == CardType.NONE)
        {
            Dictionary<CardType, int> cardTypeCountDict = new Dictionary<CardType, int>();
            foreach (CardType cardType in Enum.GetValues(typeof(CardType)))
            {
                if (cardType == CardType.NONE) continue;

                int cardTypeCount = sourceList.FindAll(x => x.Data.Type == (int)cardType).Count;
                if (cardTypeCount > 0)
                {
                    cardTypeCountDict[cardType] = cardTypeCount;
                }
            }

            foreach (KeyValuePair<CardType, int> keyValueItem in cardTypeCountDict)
            {
                Card tmpCard = this.GetBiggestCardForCardType(sourceList, keyValueItem.Key);

                if (tmpCard != null && this.IsAllBiggerCardsInThePool(tmpCard))
                {
                    card = tmpCard;
                    break;
                }
            }

            // A lead chosen in a suit marked true in _kozPlayedCards is dropped.
            if (card != null && _kozPlayedCards.ContainsKey((CardType)card.Data.Type) && _kozPlayedCards[(CardType)card.Data.Type])
            {
                card = null;
            }

            if (card == null)
            {
                //In this case, first select the card type with the lowest count and then get a card of this type
                var minKeyValueItem = cardTypeCountDict.OrderBy(x => x.Value).First();

                // The first card in hand order of the suit with the fewest cards.
                card = sourceList.Find(x => x.Data.Type == (int)minKeyValueItem.Key);
            }
        }
        else
        {
            //Biggest card of the first played card type
            Card tmpCard = this.GetBiggestCardForCardType(sourceList, _firstPlayedCardType);
            if (tmpCard != null)
            {
                // Following the lead suit: play its biggest card when IsAllBiggerCardsInThePool
                // accepts it, else the smallest lead-suit card.
                if (this.IsAllBiggerCardsInThePool(tmpCard))
                {
                    card = tmpCard;
                }
                else
                {
                    card = this.GetSmallestCardForCardType(sourceList, _firstPlayedCardType);
                }
            }
            else
            {
                //No koz played for this turn already
                bool isKozPlayedForThisTurn = _playedCardDataPoolList.Find(x => x.CardData.Type == (int)_koz) != null;
                // Without the lead suit and with no koz yet in _playedCardDataPoolList, the
                // smallest koz is enough to trump.
                if (!isKozPlayedForThisTurn)
                {
                    card = this.GetSmallestCardForCardType(sourceList, _koz);
                }

                // Reached when a koz is already in the pool or the hand holds no koz: the biggest
                // koz if accepted, else the smallest koz, which stays null when the hand has none.
                if (card == null)
                {
                    Card tmpKozCard = this.GetBiggestCardForCardType(sourceList, _koz);

                    if (tmpKozCard != null)
                    {
                        if (this.IsAllBiggerCardsInThePool(tmpKozCard))
                        {
                            card = tmpKozCard;
                        }
                        else
                        {
                            card = this.GetSmallestCardForCardType(sourceList, _koz);
                        }
                    }
                }
            }


            // Fallback when the hand has no koz either: the lowest-value card, with ties broken by
            // suit.
            if (card == null)
            {
                sourceList = sourceList.OrderBy(x => x.Data.Value).ThenBy(x => x.Data.Type).ToList();
                card = sourceList[0];
            }
        }

        return card;
    }

    /// <summary>
    /// Winning play is allowed while TurnScore is below bid + 2, since OnSetRoundEndScores only
    /// rewards results 0 to 2 over the bid. Example: with bid 4 it holds up to TurnScore 5, and at
    /// 6 the AI starts dumping its smallest cards.
    /// </summary>
    protected override bool OnAllowPlayBestCard()
    {
        PlayerScoreVM scoreVM = this.GetPlayerData(_currentPlayer).ScoreVm;

        return scoreVM.TurnScore < (int)scoreVM.Bid + 2;
    }

    protected override void OnSelectPlayableCards(PlayerId playerId)
    {
        this.SetPlayableCards(playerId);
    }

    /// <summary>
    /// Rebuilds _playableCards from the hand in GetCurrentPlayerCardHolder. maxPlayedCard is always
    /// the highest koz in the center, or null when no koz has been played, and each branch falls
    /// back to the whole hand when its filter leaves nothing.
    /// </summary>
    private void SetPlayableCards(PlayerId playerId)
    {
        _playableCards = new List<Card>();

        PlayerCardHolder playerCardHolder = this.GetCurrentPlayerCardHolder();
        CenterCardHolder centerCardHolder = this.CardHolders.Center;

        PlayedCardData maxPlayedCard = this.GetMaxPlayedCardFromCenter(_koz);
        bool isCenterCardsEmpty = centerCardHolder.Cards.Count == 0;

        //Koz used for round
        if (_kozUsed)
        {
            //First player this tour
            if (isCenterCardsEmpty)
            {
                // Once koz has been used, the leader may play any card.
                foreach (Card card in playerCardHolder.Cards)
                {
                    this.AddPlayableCard(card);
                }
            }
            else //2,3,4 player this tour
            {
                //First player card type koz
                if (_firstPlayedCardType == _koz)
                {
                    // Koz led: a koz that beats the highest center koz must be played if held; if
                    // no koz in hand beats it, any koz is allowed; with no koz at all, the whole
                    // hand.
                    bool hasBiggerCard = false;

                    List<Card> haveNotBiggerValueCardList = new List<Card>();

                    foreach (Card card in playerCardHolder.Cards)
                    {
                        if (card.Data.Type == (int)_firstPlayedCardType)
                        {

                            if(maxPlayedCard != null) //Is there any card arrived to center before this playerId(2,3,4)
                            {
                                if (card.Data.Value > maxPlayedCard.CardData.Value)
                                {
                                    this.AddPlayableCard(card);
                                    hasBiggerCard = true;
                                }
                                else
                                {
                                    haveNotBiggerValueCardList.Add(card);
                                }
                            }
                            else
                            {
                                //First card on the center
                                this.AddPlayableCard(card);
                            }



                        }
                    }

                    if (!hasBiggerCard && haveNotBiggerValueCardList.Count > 0)
                    {
                        foreach (Card card in haveNotBiggerValueCardList)
                        {
                            this.AddPlayableCard(card);
                        }
                    }
                    if (_playableCards.Count == 0)
                    {
                        foreach (Card tmpCard in playerCardHolder.Cards)
                        {
                            this.AddPlayableCard(tmpCard);
                        }
                    }
                }
                //First card not koz
                else
                {
                    //Add first played type
                    foreach (Card card in playerCardHolder.Cards)
                    {
                        // The lead suit must be followed when held.
                        if (this.IsCardTypeSameWithFirstPlayed(card))
                        {
                            this.AddPlayableCard(card);
                        }
                    }
                    // Out of the lead suit, the same rule applies as on a koz lead: beat the
                    // highest center koz if possible, else any koz, else any card.
                    if (_playableCards.Count == 0)
                    {
                        bool hasBiggerCard = false;

                        List<Card> haveNotBiggerValueCardList = new List<Card>();

                        foreach (Card card in playerCardHolder.Cards)
                        {
                            if (this.IsCardTypeSameWithKoz(card))
                            {
                                if(maxPlayedCard != null)
                                {
                                    if (card.Data.Value > maxPlayedCard.CardData.Value)
                                    {
                                        this.AddPlayableCard(card);
                                        hasBiggerCard = true;
                                    }
                                    else
                                    {
                                        haveNotBiggerValueCardList.Add(card);
                                    }
                                }
                                else
                                {
                                    //First card on the center
                                    this.AddPlayableCard(card);
                                }
                            }
                        }

                        if (!hasBiggerCard && haveNotBiggerValueCardList.Count > 0)
                        {
                            foreach (Card card in haveNotBiggerValueCardList)
                            {
                                this.AddPlayableCard(card);
                            }
                        }

                        if (_playableCards.Count == 0)
                        {
                            foreach (Card card in playerCardHolder.Cards)
                            {
                                this.AddPlayableCard(card);
                            }
                        }

                    }
                }
            }
        }
        else //Koz not used for round
        {
            //First player this tour
            if (isCenterCardsEmpty)
            {
                // Koz not used yet: the leader may not open with koz unless the hand holds only
                // koz.
                foreach (Card card in playerCardHolder.Cards)
                {
                    if (this.IsCardTypeDifferentFromKoz(card))
                    {
                        this.AddPlayableCard(card);
                    }
                }

                if (_playableCards.Count == 0)
                {
                    foreach (Card card in playerCardHolder.Cards)
                    {
                        this.AddPlayableCard(card);
                    }
                }
            }
            else //2,3,4 player this tour
            {
                //Add first played type
                foreach (Card card in playerCardHolder.Cards)
                {
                    // Followers must follow the lead suit.
                    if (this.IsCardTypeSameWithFirstPlayed(card))
                    {
                        this.AddPlayableCard(card);
                    }
                }
                //Else
                if (_playableCards.Count == 0)
                {
                    // Out of the lead suit: only koz cards above the highest center koz, or any
                    // koz when none is in the center; lower koz get no separate fallback here, so
                    // the whole hand opens up instead.
                    foreach (Card card in playerCardHolder.Cards)
                    {
                        if (this.IsCardTypeSameWithKoz(card))
                        {
                            if(maxPlayedCard != null)
                            {
                                if (card.Data.Value > maxPlayedCard.CardData.Value)
                                {
                                    this.AddPlayableCard(card);
                                }
                            }
                            else
                            {
                                //First card on the center
                                this.AddPlayableCard(card);
                            }
                        }
                    }

                    if (_playableCards.Count == 0)
                    {
                        foreach (Card card in playerCardHolder.Cards)
                        {
                            this.AddPlayableCard(card);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scores every player from TurnScore against the bid. A PASS bid earns +50 unless TurnScore
    /// exceeds the PASS value, which costs 50. Other bids earn 10 × bid plus the extra for 0 to 2
    /// over; for example, bid 5 with 7 gives 52, while 4 or 8 costs 50.
    /// </summary>
    protected override void OnSetRoundEndScores()
    {
        foreach (PlayerData playerData in _playerDataList)
        {
            int result = 0;

            int difVal = playerData.ScoreVm.TurnScore - (int)playerData.ScoreVm.Bid;

            if (playerData.ScoreVm.Bid == Bid.PASS)
            {
                if (difVal > 0)
                {
                    result = -50; //Fail
                }
                else
                {
                    result = 50; //Success
                }
            }
            else if (difVal >= 0 && difVal <= 2)
            {
                result = 10 * (int)playerData.ScoreVm.Bid + difVal;
            }
            else
            {
                result = -(10 * (int)playerData.ScoreVm.Bid);
            }

            // TurnScoreTotal keeps this round's result, and TotalScore adds it up across rounds.
            playerData.ScoreVm.TurnScoreTotal = result;
            playerData.ScoreVm.TotalScore += result;
        }
    }
}
