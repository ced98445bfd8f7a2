/*
 * Runs a four-player trick-taking card game scene: it sets up players, avatars and ranks, deals
 * thirteen cards to each hand, lets the user or the AI play one card per turn into the center,
 * decides who takes each trick and scores rounds and whole games. Control moves through the base
 * class's game steps: turn start either marks the user's playable cards or calls the AI, and each
 * played card animates through CardAnimationManager, whose move and collect events drive trick
 * bookkeeping and the next turn end. The center list tracks the trick in progress and the pool
 * list holds every card collected in the current game, and both feed the AI helpers. Deck
 * building, legal-card selection, AI choices and round scoring are virtual hooks that throw unless
 * a subclass overrides them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class GameManager : BaseGameManager
{
  public CardManager CardManager;
  public CardAnimationManager CardAnimationManager;
  public GameCountPanelView GameCountPanelView;
  public KozIconPanelView KozIconPanelView;
  public BoardBgView BoardBgView;
  public List<BoardView> PlayerBoardViewList;
  public CardHolders CardHolders;

  /// <summary>
  /// Loaded once in OnGameInit; its GameCount sets how many games a session lasts and is read by
  /// the end-of-round, end-of-game and interstitial checks.
  /// </summary>
  protected UserGameSettingData _userGameSettingData;

  protected int _startPlayer = -1;

  /// <summary>
  /// Incremented at each OnGameStart, so it is 1 during the first game; compared against the
  /// setting's GameCount to decide when the session ends.
  /// </summary>
  protected int _currentGameCount;
  /// <summary>
  /// Counts cards that finished moving from a hand into the center; reaching
  /// Config.MAX_PLAYED_CARD_COUNT triggers the trick collection and resets it to 0.
  /// </summary>
  protected int _playedCardCount;
  /// <summary>
  /// Counts cards sent to the center, incremented when PlayCard starts the move rather than when it
  /// completes; reset after each collect and at round end.
  /// </summary>
  protected int _playedPlayerCount;

  protected int _selectBidCounter;
  protected bool _isPlayerSelectBid;

  protected List<Bid> _selectedBidList;

  /// <summary>
  /// The koz suit; in GetCollectedPlayerWaiting any koz card in the trick outranks cards of every
  /// other type.
  /// </summary>
  protected CardType _koz = CardType.Spade;
  /// <summary>
  /// Player who took the last trick, -1 until the first collect; OnGameTurnEnd hands the turn to
  /// this player after a collect.
  /// </summary>
  protected int _collectedPlayer = -1;
  /// <summary>
  /// Current leader of the trick in progress, recomputed after every card that reaches the center
  /// and copied to _collectedPlayer when the trick is full.
  /// </summary>
  protected int _collectedPlayerWaiting = -1;
  /// <summary>
  /// Type of the card that opened the current trick; NONE means nothing has been led yet, and it
  /// goes back to NONE after each collect and at round end.
  /// </summary>
  protected CardType _firstPlayedCardType = CardType.NONE;
  /// <summary>
  /// Set when the user plays a card so further clicks are ignored until the next user turn starts.
  /// </summary>
  private bool _onCardClicked;

  /// <summary>
  /// Raised by OnPlayCollectComplete so the following OnGameTurnEnd gives the turn to the trick
  /// taker instead of the next player in order.
  /// </summary>
  protected bool _isNewTurnAfterCollect;

  /// <summary>
  /// Cards of the trick in progress with the id of the player who played each, in play order; entry
  /// 0 is the led card.
  /// </summary>
  private List<PlayedCardData> _playedCardDataCenterList;
  /// <summary>
  /// Every card collected in tricks during the current game; emptied at OnGameInit and at each
  /// OnGameStart.
  /// </summary>
  protected List<PlayedCardData> _playedCardDataPoolList;

  /// <summary>
  /// Set by PlayCard once a koz card reaches the center.
  /// </summary>
  protected bool _kozUsed;
  /// <summary>
  /// Per non-koz type, whether a koz card was played on a trick led by that type; built by
  /// InitKozPlayedCards.
  /// </summary>
  protected Dictionary<CardType, bool> _kozPlayedCards;

  /// <summary>
  /// Cards the user may play this turn, filled by the subclass through AddPlayableCard; cards are
  /// matched by Type and Id, not by reference.
  /// </summary>
  protected List<Card> _playableCards;
  /// <summary>
  /// Rank per player as an achievement Id, or -1 for the user when there is no current achievement.
  /// </summary>
  protected Dictionary<PlayerId, int> _ranks;

  /// <summary>
  /// Taken from the ad result's AllowGiveReward in OnGoogleAdResult, just before a game is started.
  /// </summary>
  protected bool _isBestDifficultySelected;

  /// <summary>
  /// Requests the banner and subscribes to manager events; RemoveEvents in OnDestroy undoes the
  /// subscriptions.
  /// </summary>
  protected override void OnAwake()
  {
    base.OnAwake();

    Debug.Log("[GameManager] - OnAwake()");

    GoogleAdManager.Instance.LoadBanner();
    this.AddEvents();
  }

  protected override void OnStart()
  {
    base.OnStart();
    Debug.Log("[GameManager] - OnStart()");

    this.OnGameInit();
  }

  /// <summary>
  /// Setup order matters: settings must load before the game count panel reads GameCount, and
  /// player data and ranks must exist before InitPlayerBoardViews reads them. The ad check is
  /// scheduled by method name every 5 seconds after a 5-second delay, so renaming LoadAds stops it
  /// without any compile error.
  /// </summary>
  protected override void OnGameInit()
  {
    Debug.Log("[GameManager] - OnGameInit()");
    this.InvokeRepeating("LoadAds", 5f, 5f);

    this.InitUserGameSettings();
    this.InitPlayerDataList(DataManagers.Instance.PlayerDataManager.DataCollection.DataList);
    this.InitAvatars();
    this.InitRanks();
    this.InitPlayerBoardViews();
    this.SetGameCountPanelViewData(_currentGameCount, _userGameSettingData.GameCount);
    this.ResetPlayedCardDataCenterList();
    this.ResetPlayedCardDataPoolList();
  }

  private void InitUserGameSettings()
  {
    _userGameSettingData = DataManagers.Instance.SettingsDataManager.GetUserGameSettingData();
  }

  /// <summary>
  /// Requests three random opponent avatars and gives them, in list order, to each CPU player in
  /// turn; the user's avatar is left as is.
  /// </summary>
  private void InitAvatars()
  {
    var userAvatarDataList = DataManagers.Instance.AvatarDataManager.GetRandomAvatarDataList((int)AvatarType.Opponent, 3);
    int counter = 0;

    foreach (var playerData in _playerDataList)
    {
      if (playerData.Type == (int)PlayerType.Cpu)
      {
        playerData.AvatarData = userAvatarDataList[counter];
        playerData.AvatarId = playerData.AvatarData.Id;
        counter++;
      }
    }
  }

  /// <summary>
  /// Gives the user the current achievement's Id, or -1 when there is none, and each other player
  /// either the next rank (falling back to the last) or the previous one (falling back to the
  /// first). Unity's integer Random.Range(0, 100) returns 0 to 99, so only 51 to 99 pick the next
  /// rank, about 49 percent of the time.
  /// </summary>
  private void InitRanks()
  {
    var currentAchievement = AchievementHelper.GetCurrentAchievementData();
    var nextAchievement = AchievementHelper.GetNextAchievementData((currentAchievement != null) ? currentAchievement.Order : 0);
    var prevAchievement = AchievementHelper.GetPrevAchievementData((currentAchievement != null) ? currentAchievement.Order : 1);
    var firstAchievement = AchievementHelper.GetFirstAchievementData();
    var lastAchievement = AchievementHelper.GetLastAchievementData();

    _ranks = new Dictionary<PlayerId, int>();

    foreach (PlayerId playerId in Enum.GetValues(typeof(PlayerId)))
    {
      if (playerId == PlayerId.One)
      {
        _ranks[playerId] = (currentAchievement != null) ? currentAchievement.Id : -1;
      }
      else if (UnityEngine.Random.Range(0, 100) > 50)
      {
        _ranks[playerId] = (nextAchievement != null) ? nextAchievement.Id : lastAchievement.Id;
      }
      else
      {
        _ranks[playerId] = (prevAchievement != null) ? prevAchievement.Id : firstAchievement.Id;
      }
    }
  }

  /// <summary>
  /// Needs _ranks from InitRanks, since the rank is looked up for every player id in the list.
  /// </summary>
  protected void InitPlayerBoardViews()
  {
    foreach (var playerData in _playerDataList)
    {
      var playerBoardView = this.GetPlayerBoardView((PlayerId)playerData.Id);
      this.SetPlayerBoardViewData(playerBoardView, playerData, BoardViewInfoState.Init);
      playerBoardView.AvatarView.SetRank(_ranks[(PlayerId)playerData.Id]);
    }
  }

  protected void SetPlayerBoardViews(BoardViewInfoState infoState)
  {
    foreach (var playerData in _playerDataList)
    {
      var playerBoardView = this.GetPlayerBoardView((PlayerId)playerData.Id);
      this.SetPlayerBoardViewData(playerBoardView, playerData, infoState);
    }
  }

  /// <summary>
  /// Thin wrapper over the OnInitForStartGame hook, which is empty here; it is reached from the
  /// round-end popup's OK and from an ad result.
  /// </summary>
  protected void InitForStartGame()
  {
    this.OnInitForStartGame();
  }

  protected virtual void OnInitForStartGame()
  {
  }

  /// <summary>
  /// Each game advances the counter and clears both trick lists before its first round starts.
  /// </summary>
  protected override void OnGameStart()
  {
    Debug.Log("[GameManager] - OnGameStart()");

    _currentGameCount++;

    this.SetGameCountPanelViewData(_currentGameCount, _userGameSettingData.GameCount);
    this.ResetPlayedCardDataCenterList();
    this.ResetPlayedCardDataPoolList();

    this.GameRoundStart();
  }

  /// <summary>
  /// TurnStart follows after a 0.25 second wait.
  /// </summary>
  protected override void OnGameRoundStart()
  {
    Debug.Log("[GameManager] - OnGameRoundStart()");

    this.StartCoroutine(this.WaitForGameStep(GameStep.TurnStart, 0.25f));
  }

  /// <summary>
  /// Marks the current player's board as playing and the others as waiting, then either waits for
  /// the user's click on a highlighted card or lets the AI act at once.
  /// </summary>
  protected override void OnGameTurnStart()
  {
    Debug.Log("[GameManager] - OnGameTurnStart()");

    this.SetCurrentPlayerBoardView();

    var playerData = this.GetPlayerData(_currentPlayer);

    if (playerData.Type == (int)PlayerType.User)
    {
      // Reopens card clicks for this user turn.
      _onCardClicked = false;
      this.SelectPlayableCards(PlayerId.One);
    }
    else
    {
      this.GamePlayAI();
    }
  }

  /// <summary>
  /// Runs after each card and after each collect. When every hand is empty the round ends;
  /// otherwise the turn goes to the trick taker after a collect or else to the next player, and the
  /// next turn starts without delay.
  /// </summary>
  protected override void OnGameTurnEnd()
  {
    Debug.Log("[GameManager] - OnGameTurnEnd()");

    if (this.AllowGameRoundEnd())
    {
      this.GameRoundEnd();
      _playedPlayerCount = 0;
    }
    else
    {
      // After a collect the taker leads the next trick, so the led type and the per-trick count
      // are cleared here.
      if (_isNewTurnAfterCollect)
      {
        this.SetCurrentPlayer(_collectedPlayer);
        _isNewTurnAfterCollect = false;
        _firstPlayedCardType = CardType.NONE;
        _playedPlayerCount = 0;
      }
      else
      {
        var nextPlayer = this.GetNextPlayerData();
        this.SetCurrentPlayer(nextPlayer.Id);
      }

      this.StartCoroutine(this.WaitForGameStep(GameStep.TurnStart, 0f));
    }
  }

  /// <summary>
  /// True only once every hand is empty and the game count has not passed the setting; with
  /// GameCount 3, for example, it can hold in games 1 to 3.
  /// </summary>
  private bool AllowGameRoundEnd()
  {
    if (this.CardHolders.GetAllPlayersCardCount() <= 0 && _currentGameCount <= _userGameSettingData.GameCount)
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// Scores are set before winners are chosen because SetWonPlayers reads the updated ScoreVm
  /// values. The last game goes to GameEnd; earlier games show the round-end popup, whose OK starts
  /// the next game through InitForStartGame and whose cancel returns to the start scene.
  /// </summary>
  protected override void OnGameRoundEnd()
  {
    Debug.Log("[GameManager] - OnGameRoundEnd()");

    _firstPlayedCardType = CardType.NONE;

    this.SetRoundEndScores();
    this.SetWonPlayers();

    if (this.AllowGameEnd())
    {
      this.GameEnd();
    }
    else
    {
      var gameEndPopupData = this.CreateGameRoundEndPopupData(
        new GameEndPopupResultEvent(this.OnOkForGameRoundEndPopup),
        new GameEndPopupResultEvent(this.OnCancelForGameRoundEndPopup),
        new GameEndPopupResultEvent(this.OnGameEndPopupShowComplete));

      PopupManager.Instance.Show(PopupName.GameRoundEndPopup.ToString(), gameEndPopupData);
    }
  }

  /// <summary>
  /// True from the configured game count onward, for example during game 3 of 3.
  /// </summary>
  private bool AllowGameEnd()
  {
    return _currentGameCount >= _userGameSettingData.GameCount;
  }

  /// <summary>
  /// Builds one entry per player with its won flag read from _wonPlayerList, so SetWonPlayers must
  /// have run first.
  /// </summary>
  private GameEndPopupData CreateGameRoundEndPopupData(GameEndPopupResultEvent onOk, GameEndPopupResultEvent onCancel, GameEndPopupResultEvent onPopupShowComplete)
  {
    var playerVmList = new List<GameEndPopupPlayerVm>();

    foreach (var playerData in _playerDataList)
    {
      playerVmList.Add(new GameEndPopupPlayerVm(playerData, this.IsWon(playerData.Id)));
    }

    return new GameEndPopupData()
    {
      PlayerVmList = playerVmList,
      CurrentGameCount = _currentGameCount,
      EndGameCount = _userGameSettingData.GameCount,
      OnOk = onOk,
      OnCancel = onCancel,
      OnPopupShowComplete = onPopupShowComplete
    };
  }

  private void OnOkForGameRoundEndPopup(GameEndPopupData popupData)
  {
    this.InitForStartGame();
  }

  private void OnCancelForGameRoundEndPopup(GameEndPopupData popupData)
  {
    SceneManager.Instance.LoadStart();
  }

  /// <summary>
  /// Shows the won or lost popup for the user, then, only when the user's total for this session is
  /// positive, checks the achievement, adds the points to the stored total and saves and reports
  /// it.
  /// </summary>
  protected override void OnGameEnd()
  {
    var gameEndPopupData = this.CreateGameEndPopupData(
      new GameEndPopupResultEvent(this.OnOkForGameEndPopup),
      new GameEndPopupResultEvent(this.OnCancelForGameEndPopup),
      new GameEndPopupResultEvent(this.OnGameEndPopupShowComplete));

    var playerData = this.GetPlayerData((int)PlayerId.One);

    if (this.IsWon(playerData.Id))
    {
      PopupManager.Instance.Show(PopupName.GameWonPopup.ToString(), gameEndPopupData);
    }
    else
    {
      PopupManager.Instance.Show(PopupName.GameLostPopup.ToString(), gameEndPopupData);
    }

    if (playerData.ScoreVm.TotalScore > 0)
    {
      // The achievement is looked up with the stored total before this session's points are added,
      // while AllowComplete is tested against the sum; increasing the stored total first would
      // change which achievement is looked up.
      int currentTotalScore = DataManagers.Instance.ScoreDataManager.GetTotalScore();
      var currentAchievementData = DataManagers.Instance.AchievementDataManager.GetAchievementDataByValue(currentTotalScore);

      if (currentAchievementData != null)
      {
        int newTotalScore = currentTotalScore + playerData.ScoreVm.TotalScore;

        if (DataManagers.Instance.AchievementDataManager.AllowComplete(currentAchievementData, newTotalScore))
        {
          currentAchievementData.IsCompleted = true;
          DataManagers.Instance.AchievementDataManager.ReportAchievementToSocial(currentAchievementData.Guid_Andorid, 100);

          var rankUnlockPopupData = this.CreateRankUnlockPopupData(currentAchievementData, new RankUnlockPopupResultEvent(this.OnOkGameUnlockPopupResult));
          PopupManager.Instance.Show(PopupName.RankUnlockPopup.ToString(), rankUnlockPopupData);
        }
      }

      // The stored total is increased and saved before DoYouLikeGame runs, so the rating check
      // below sees the new total.
      DataManagers.Instance.ScoreDataManager.IncreaseTotalScore(playerData.ScoreVm.TotalScore);
      DataManagers.Instance.ScoreDataManager.Save();
      DataManagers.Instance.ScoreDataManager.ReportScoreToSocial();
    }

    this.DoYouLikeGame();
  }

  private RankUnlockPopupData CreateRankUnlockPopupData(AchievementData achievementData, RankUnlockPopupResultEvent onOk)
  {
    return new RankUnlockPopupData()
    {
      AchievementData = achievementData,
      OnOk = onOk
    };
  }

  private void OnOkGameUnlockPopupResult(RankUnlockPopupData popupData)
  {
  }

  private GameEndPopupData CreateGameEndPopupData(GameEndPopupResultEvent onOk, GameEndPopupResultEvent onCancel, GameEndPopupResultEvent onPopupShowComplete)
  {
    var playerVmList = new List<GameEndPopupPlayerVm>();

    foreach (var playerData in _playerDataList)
    {
      playerVmList.Add(new GameEndPopupPlayerVm(playerData, this.IsWon(playerData.Id)));
    }

    return new GameEndPopupData()
    {
      PlayerVmList = playerVmList,
      CurrentGameCount = _currentGameCount,
      EndGameCount = _userGameSettingData.GameCount,
      OnOk = onOk,
      OnCancel = onCancel,
      OnPopupShowComplete = onPopupShowComplete
    };
  }

  /// <summary>
  /// OK after the final game reloads the game scene; cancel returns to the start scene.
  /// </summary>
  private void OnOkForGameEndPopup(GameEndPopupData popupData)
  {
    SceneManager.Instance.LoadGame();
  }

  private void OnCancelForGameEndPopup(GameEndPopupData popupData)
  {
    SceneManager.Instance.LoadStart();
  }

  /// <summary>
  /// Creates a false entry for every CardType except NONE and the koz itself; PlayCard writes to it
  /// whenever a koz card follows a non-koz lead, so this must run once the koz is known and before
  /// play starts.
  /// </summary>
  protected void InitKozPlayedCards(CardType koz)
  {
    _kozPlayedCards = new Dictionary<CardType, bool>();

    foreach (CardType item in Enum.GetValues(typeof(CardType)))
    {
      if (item == CardType.NONE || item == koz)
      {
        continue;
      }

      _kozPlayedCards[item] = false;
    }
  }

  /// <summary>
  /// User input path: a click goes through only when AllowOnCardClick and AllowPlayCard both pass.
  /// The highlight is cleared before playing so greyed cards are restored, and the click lock is
  /// set so a second tap during the move is ignored.
  /// </summary>
  protected void OnCardClick(Card card)
  {
    if (!this.AllowOnCardClick(card))
    {
      return;
    }

    if (!this.AllowPlayCard(card))
    {
      Debug.LogWarning("AllowPlayCard RETURN: " + card.name);
      return;
    }

    this.ResetPlayableCards();
    _onCardClicked = true;
    this.PlayCard(card, Holder.Center, CardState.Open, CardState.Open, 0.1f, 0.25f);
  }

  /// <summary>
  /// Rejects clicks while any popup is open, after this turn's card was already chosen, outside
  /// player One's turn, on cards not in Player_1's hand, or while any card is still moving.
  /// </summary>
  private bool AllowOnCardClick(Card card)
  {
    if (PopupManager.Instance.GetOpenCount() > 0 ||
      _onCardClicked ||
      _currentPlayer != (int)PlayerId.One ||
      card.Data.Holder != (int)Holder.Player_1 ||
      this.CardAnimationManager.onMovingCardCount > 0)
    {
      return false;
    }

    return true;
  }

  // NOTE: _playableCards set content.
  public void SelectPlayableCards(PlayerId playerId)
  {
    // Clears the old highlight, lets the subclass fill _playableCards, then greys out every card
    // in the current player's hand that has no match by Type and Id. The Unity object test on the
    // found card is false when Find returns null.
    this.ResetPlayableCards();
    this.OnSelectPlayableCards(playerId);

    if (_playableCards != null)
    {
      foreach (var card in this.GetCurrentPlayerCardHolder().Cards)
      {
        var playableCard = _playableCards.Find(x => x.Data.Type == card.Data.Type && x.Data.Id == card.Data.Id);

        if (playableCard)
        {
          card.SetNonPlayable(false);
        }
        else
        {
          card.SetNonPlayable(true);
        }
      }
    }
  }

  protected virtual void OnSelectPlayableCards(PlayerId playerId)
  {
    throw new Exception("This function must be fill: _playableCards!");
  }

  /// <summary>
  /// Un-greys cards only when a previous list exists and only in the current player's hand, so it
  /// must run while _currentPlayer still points at the player whose cards were greyed; it always
  /// ends with a fresh empty list.
  /// </summary>
  public void ResetPlayableCards()
  {
    // NOTE: Reset cards and _playableCards.
    if (_playableCards != null)
    {
      foreach (var card in this.GetCurrentPlayerCardHolder().Cards)
      {
        if (card != null)
        {
          card.SetNonPlayable(false);
        }
      }
    }

    _playableCards = new List<Card>();
  }

  /// <summary>
  /// Skips a card already present with the same Id and Type, so adding the same card twice leaves
  /// one entry.
  /// </summary>
  protected void AddPlayableCard(Card card)
  {
    Card playableCard = _playableCards.Find(x => x.Data.Id == card.Data.Id && x.Data.Type == card.Data.Type);

    if (playableCard == null)
    {
      _playableCards.Add(card);
    }
  }

  /// <summary>
  /// Needs a list from ResetPlayableCards; with an empty list no card may be played.
  /// </summary>
  protected bool AllowPlayCard(Card card)
  {
    var playableCard = _playableCards.Find(x => x.Data.Type == card.Data.Type && x.Data.Id == card.Data.Id);

    return playableCard != null;
  }

  /// <summary>
  /// Starts moving one card and updates game state at once, before the animation ends. Moves into
  /// the center count the player, note koz use, set the led type on the first center card of a
  /// trick and record a koz played on a non-koz lead. The source holder is read from the card's old
  /// Holder before the data is switched to the target, so this order must stay.
  /// </summary>
  protected void PlayCard(Card card, Holder targetHolder, CardState stateStart, CardState stateEnd, float delay, float duration, OnPlayCardMoveDelegate OnStartCallBack = null, OnPlayCardMoveDelegate OnCompleteCallback = null)
  {
    // Draws the moving card above the others.
    card.Front.transform.GetComponent<SpriteRenderer>().sortingOrder = 999;

    var sourceHolder = this.CardHolders.GetHolder((Holder)card.Data.Holder);
    var targetCardHolder = this.CardHolders.GetHolder(targetHolder);

    if (targetHolder == Holder.Center)
    {
      _playedPlayerCount++;
    }

    if (targetHolder == Holder.Center && card.Data.Type == (int)_koz)
    {
      _kozUsed = true;
    }

    if (_firstPlayedCardType == CardType.NONE && targetHolder == Holder.Center)
    {
      _firstPlayedCardType = (CardType)card.Data.Type;
    }

    // Since the led type is set just above, a koz that opens the trick leaves _kozPlayedCards
    // unchanged.
    if (_firstPlayedCardType != CardType.NONE && _firstPlayedCardType != _koz && targetHolder == Holder.Center && card.Data.Type == (int)_koz)
    {
      _kozPlayedCards[_firstPlayedCardType] = true;
    }

    var cardMoveAnimationData = this.CardAnimationManager.CreateMoveAnimationData((PlayerId)_currentPlayer, sourceHolder, targetCardHolder, stateStart, stateEnd, delay, duration, OnStartCallBack, OnCompleteCallback);
    this.CardAnimationManager.PlayMove(card, cardMoveAnimationData);

    card.Data.Holder = (int)targetHolder;
    card.Data.State = (int)stateEnd;
  }

  public void GamePlayAIForSelectBid(List<CardData> deck, PlayerId playerId)
  {
    this.OnGamePlayAIForSelectBid(deck, playerId);
  }

  /// <summary>
  /// Empty here, so the call does nothing unless a subclass overrides it.
  /// </summary>
  protected virtual void OnGamePlayAIForSelectBid(List<CardData> deck, PlayerId playerId)
  {
  }

  /// <summary>
  /// This and the public entries below forward to virtual hooks that throw unless a subclass
  /// overrides them.
  /// </summary>
  protected Card GetBestPlayCardForLastPlayer(List<Card> sourceList)
  {
    return this.OnGetBestPlayCardForLastPlayer(sourceList);
  }

  protected virtual Card OnGetBestPlayCardForLastPlayer(List<Card> sourceList)
  {
    throw new Exception("This function must be override: OnGetBestPlayCardForLastPlayer(List<Card> sourceList)");
  }

  public Card GetBestPlayCard(List<Card> sourceList)
  {
    return this.OnGetBestPlayCard(sourceList);
  }

  protected virtual Card OnGetBestPlayCard(List<Card> sourceList)
  {
    throw new Exception("This function must be override: OnGetBestPlayCard(List<Card> sourceList)");
  }

  public bool AllowPlayBestCard()
  {
    return this.OnAllowPlayBestCard();
  }

  protected virtual bool OnAllowPlayBestCard()
  {
    throw new Exception("This function must be override: OnAllowPlayBestCard()");
  }

  /// <summary>
  /// Returns the highest-Value card of the given type, or null when there is none; OrderBy is
  /// stable, so among equal Values the last one in sourceList order wins.
  /// </summary>
  protected Card GetBiggestCardForCardType(List<Card> sourceList, CardType cardType)
  {
    var filteredList = sourceList.FindAll(x => x.Data.Type == (int)cardType);

    if (filteredList.Count > 0)
    {
      var orderList = filteredList.OrderBy(x => x.Data.Value).ToList();

      return orderList[orderList.Count - 1];
    }

    return null;
  }

  /// <summary>
  /// Lowest-Value card of the type, or null when there is none; among equal Values the first in
  /// sourceList order wins.
  /// </summary>
  protected Card GetSmallestCardForCardType(List<Card> sourceList, CardType cardType)
  {
    var filteredList = sourceList.FindAll(x => x.Data.Type == (int)cardType);

    if (filteredList.Count > 0)
    {
      var orderList = filteredList.OrderBy(x => x.Data.Value).ToList();

      return orderList[0];
    }

    return null;
  }

  /// <summary>
  /// AI choice when following a trick; sourceList must not be empty. With a koz already in the
  /// center it follows the led type with the first matching card in sourceList order; failing that,
  /// it plays sourceList[0] if there is no koz, otherwise the last or first koz card in sourceList
  /// order. With no koz in the center the same test runs on cards of the led type, except that an A
  /// is returned at once.
  /// </summary>
  protected Card GetCardByBiggestOrSmallest(List<Card> sourceList)
  {
    var orderList = sourceList.OrderBy(x => x.Data.Type).ThenBy(x => x.Data.Value).ToList();
    bool kozPlayed = this.HasKozInThePlayedCardDataCenterList();
    Card resultCard = null;

    if (kozPlayed)
    {
      resultCard = sourceList.Find(x => x.Data.Type == (int)_firstPlayedCardType);

      if (resultCard == null)
      {
        var kozCards = sourceList.FindAll(x => x.Data.Type == (int)_koz);

        if (kozCards.Count == 0)
        {
          return sourceList[0];
        }

        // The walk over koz cards stops at an A; a koz whose Value + 1 is neither in the hand nor
        // in the pool clears the flag. Example: koz Values 9 and 10, with 10 in hand and 11 in the
        // pool, keep the flag set, so the last koz card is played.
        bool allowPlayKoz = true;

        foreach (var item in kozCards)
        {
          if (item.Data.Id == (int)CardId.A)
          {
            break;
          }

          bool inPoolOrInPlayerCardHolder = this.HasPlayedCardPoolOrInPlayerCardHolder(sourceList, item.Data.Type, item.Data.Value + 1);

          if (!inPoolOrInPlayerCardHolder)
          {
            allowPlayKoz = false;
            break;
          }
        }

        resultCard = allowPlayKoz ? kozCards[kozCards.Count - 1] : kozCards[0];
      }
    }
    else
    {
      var cardTypes = sourceList.FindAll(x => x.Data.Type == (int)_firstPlayedCardType);

      if (cardTypes.Count == 0)
      {
        return sourceList[0];
      }

      // Example: led-type cards with Values 4 and 7, where 5 is in hand but 8 is neither in hand
      // nor in the pool, clear the flag at the second card, so cardTypes[0] is returned.
      bool playTypeSmallest = true;

      foreach (var item in cardTypes)
      {
        if (item.Data.Id == (int)CardId.A)
        {
          resultCard = item;
          return resultCard;
        }

        bool inPoolOrInPlayerCardHolder = this.HasPlayedCardPoolOrInPlayerCardHolder(sourceList, item.Data.Type, item.Data.Value + 1);

        if (!inPoolOrInPlayerCardHolder)
        {
          playTypeSmallest = false;
          break;
        }
      }

      resultCard = playTypeSmallest ? cardTypes[cardTypes.Count - 1] : cardTypes[0];
    }

    return resultCard;
  }

  /// <summary>
  /// True when a card of this type and value is in the given list or already collected in this
  /// game's pool.
  /// </summary>
  protected bool HasPlayedCardPoolOrInPlayerCardHolder(List<Card> sourceList, int type, int value)
  {
    var card = sourceList.Find(x => x.Data.Type == type && x.Data.Value == value);
    var playedCardData = this.GetPlayedCardDataFromPoolListByValue(type, value);

    return card != null || playedCardData != null;
  }

  /// <summary>
  /// Orders a new list by Value then Type, so the caller's list keeps its order; an empty list
  /// makes the index throw.
  /// </summary>
  protected Card GetSmallestCard(List<Card> sourceList)
  {
    sourceList = sourceList.OrderBy(x => x.Data.Value).ThenBy(x => x.Data.Type).ToList();
    return sourceList[0];
  }

  /// <summary>
  /// Finds the Diamond Two and maps its deck index, in blocks of 13, to a player in reverse:
  /// indices 0 to 12 give Four, 13 to 25 Three, 26 to 38 Two and 39 to 51 One. For example index 30
  /// gives 30 / 13 = 2, so PlayerId.Two. Returns NONE when the card is absent or past index 51.
  /// </summary>
  protected PlayerId GetPlayerIdForInit(List<CardData> deck)
  {
    var resultPlayerId = PlayerId.NONE;

    for (int i = 0; i < deck.Count; i++)
    {
      var cardData = deck[i];

      if (cardData.Type == (int)CardType.Diamond && cardData.Id == (int)CardId.Two)
      {
        if (i / 13 == 0)
        {
          resultPlayerId = PlayerId.Four;
        }
        else if (i / 13 == 1)
        {
          resultPlayerId = PlayerId.Three;
        }
        else if (i / 13 == 2)
        {
          resultPlayerId = PlayerId.Two;
        }
        else if (i / 13 == 3)
        {
          resultPlayerId = PlayerId.One;
        }

        return resultPlayerId;
      }
    }

    return resultPlayerId;
  }

  protected bool IsCardTypeDifferentFromKoz(Card card)
  {
    if (card.Data.Type != (int)_koz)
    {
      return true;
    }

    return false;
  }

  protected bool IsCardTypeSameWithKoz(Card card)
  {
    if (card.Data.Type == (int)_koz)
    {
      return true;
    }

    return false;
  }

  protected bool IsCardTypeSameWithFirstPlayed(Card card)
  {
    if (card.Data.Type == (int)_firstPlayedCardType)
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// Counts collected cards of the same type with a higher Value and compares the count with 14 -
  /// Value; for a Value of 10 it needs at least 4 such cards in the pool.
  /// </summary>
  protected bool IsAllBiggerCardsInThePool(Card card)
  {
    var biggerPlayedCards = _playedCardDataPoolList.FindAll(x => x.CardData.Type == card.Data.Type && x.CardData.Value > card.Data.Value);
    int count = 14 - card.Data.Value;

    if (biggerPlayedCards.Count >= count)
    {
      return true;
    }

    return false;
  }

  protected List<CardData> CreateDeck()
  {
    return this.OnCreateDeck();
  }

  protected virtual List<CardData> OnCreateDeck()
  {
    throw new Exception("This function must be fill: OnCreateDeck!");
  }

  /// <summary>
  /// Takes cards with the given Id out of sourceList: when more than count match, count of them
  /// picked at random by ordering on fresh Guids; otherwise all matches. The chosen cards are
  /// removed from sourceList, so the caller sees it shrink.
  /// </summary>
  protected List<CardData> GetCardDataListFromSourceById(int id, int count, List<CardData> sourceList)
  {
    var cardDataList = sourceList.FindAll(x => x.Id == id);

    if (cardDataList.Count > count)
    {
      cardDataList = cardDataList.OrderBy(a => Guid.NewGuid()).ToList().GetRange(0, count);
    }
    else
    {
      cardDataList.OrderBy(a => Guid.NewGuid()).ToList();
    }

    foreach (var item in cardDataList)
    {
      sourceList.Remove(item);
    }

    return cardDataList;
  }

  /// <summary>
  /// Gathers the matches for every id in idList, shuffles them by Guid and keeps the first count,
  /// then removes them from sourceList; GetRange throws when fewer than count cards match.
  /// </summary>
  protected List<CardData> GetCardDataListFromSourceByIdList(List<int> idList, int count, List<CardData> sourceList)
  {
    var cardDataList = new List<CardData>();

    foreach (var id in idList)
    {
      var tmpCardDataList = sourceList.FindAll(x => x.Id == id);
      cardDataList = cardDataList.Concat(tmpCardDataList).ToList();
    }

    cardDataList = cardDataList.OrderBy(a => Guid.NewGuid()).ToList().GetRange(0, count);

    foreach (var item in cardDataList)
    {
      sourceList.Remove(item);
    }

    return cardDataList;
  }

  /// <summary>
  /// Same as above for a single Type; sourceList must hold at least count cards of it or GetRange
  /// throws.
  /// </summary>
  protected List<CardData> GetCardDataListFromSourceByType(int type, int count, List<CardData> sourceList)
  {
    var cardDataList = sourceList.FindAll(x => x.Type == type).OrderBy(a => Guid.NewGuid()).ToList().GetRange(0, count);

    foreach (var item in cardDataList)
    {
      sourceList.Remove(item);
    }

    return cardDataList;
  }

  // NOTE: Deals the cards.
  protected void DealCards()
  {
    // Each hand takes 13 cards in turn from the end of the deck holder with no delay or duration,
    // starting with Player_1. None of these moves target the center, so the trick counters in
    // PlayCard stay unchanged.
    this.PlayDealCards(13, CardState.Open, CardState.Open, Holder.Player_1);
    this.PlayDealCards(13, CardState.Open, CardState.Open, Holder.Player_2);
    this.PlayDealCards(13, CardState.Open, CardState.Open, Holder.Player_3);
    this.PlayDealCards(13, CardState.Open, CardState.Open, Holder.Player_4);
  }

  /// <summary>
  /// Each card is activated and removed from the deck holder before PlayCard reads its old Holder
  /// to build the move.
  /// </summary>
  private void PlayDealCards(int count, CardState stateStart, CardState stateEnd, Holder holder, OnPlayCardMoveDelegate OnStartCallBack = null, OnPlayCardMoveDelegate OnCompleteCallback = null)
  {
    for (int i = 0; i < count; i++)
    {
      var card = this.CardHolders.Deck.GetLastCard();
      card.gameObject.SetActive(true);
      this.CardHolders.Deck.RemoveCard(card);
      this.PlayCard(card, holder, stateStart, stateEnd, 0f, 0f, OnStartCallBack, OnCompleteCallback);
    }
  }

  /// <summary>
  /// True only when all four hands are empty.
  /// </summary>
  protected bool AllowDealCards()
  {
    if (this.CardHolders.Player_1.GetCount() > 0 || this.CardHolders.Player_2.GetCount() > 0 || this.CardHolders.Player_3.GetCount() > 0 || this.CardHolders.Player_4.GetCount() > 0)
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// Keeps the user's board in step when the avatar is changed through the avatar manager.
  /// </summary>
  private void OnUserAvatarDataChanged(UserAvatarData userAvatarData)
  {
    var playerData = this.GetPlayerData((int)PlayerId.One);
    playerData.AvatarData = userAvatarData.AvatarData;
    this.SetPlayerBoardViewData(this.GetPlayerBoardView(PlayerId.One), playerData, BoardViewInfoState.Game);
  }

  private void OnGameEndPopupShowComplete(GameEndPopupData popupData)
  {
    this.StartCoroutine(this.WaitForOnGameEndPopupShowComplete());
  }

  /// <summary>
  /// Yields once before checking, then shows the interstitial only for the game counts that
  /// AllowShowGameEndInterstitial accepts.
  /// </summary>
  private IEnumerator WaitForOnGameEndPopupShowComplete()
  {
    yield return new WaitForSeconds(0f);

    if (this.AllowShowGameEndInterstitial())
    {
      GoogleAdManager.Instance.ShowGameEndInterstitial();
    }
  }

  /// <summary>
  /// With a one-game setting every end shows the ad; with three games only after game 1; with five
  /// games after games 1 and 4; any other setting returns false.
  /// </summary>
  private bool AllowShowGameEndInterstitial()
  {
    if (_userGameSettingData.GameCount == (int)GameCount.One)
    {
      return true;
    }

    if (_userGameSettingData.GameCount == (int)GameCount.Three)
    {
      if (_currentGameCount == 1)
      {
        return true;
      }
    }
    else if (_userGameSettingData.GameCount == (int)GameCount.Five)
    {
      if (_currentGameCount == 1 || _currentGameCount == 4)
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// PlayerId One maps to index 0, so PlayerBoardViewList must be ordered by player id.
  /// </summary>
  protected BoardView GetPlayerBoardView(PlayerId playerId)
  {
    return PlayerBoardViewList[(int)playerId - 1];
  }

  protected PlayerCardHolder GetCurrentPlayerCardHolder()
  {
    return this.GetPlayerCardHolder((PlayerId)_currentPlayer);
  }

  /// <summary>
  /// Any id other than One to Four gives null.
  /// </summary>
  protected PlayerCardHolder GetPlayerCardHolder(PlayerId playerId)
  {
    switch (playerId)
    {
      case PlayerId.One:
        return this.CardHolders.Player_1;
      case PlayerId.Two:
        return this.CardHolders.Player_2;
      case PlayerId.Three:
        return this.CardHolders.Player_3;
      case PlayerId.Four:
        return this.CardHolders.Player_4;
      default:
        return null;
    }
  }

  /// <summary>
  /// Returns the player currently winning the trick. With a koz in the center the highest-Value koz
  /// wins; otherwise the highest card of the led type, starting from the led card, and ties keep
  /// the earlier card. Example with Spade as koz: Heart 5 by Two, Heart 9 by Three, Spade 2 by Four
  /// gives Four; without the Spade, Three wins with Heart 9 and a Club King is ignored.
  /// </summary>
  protected int GetCollectedPlayerWaiting()
  {
    var lastPlayedCardData = _playedCardDataCenterList[_playedCardDataCenterList.Count - 1];

    if (this.HasKozInThePlayedCardDataCenterList())
    {
      var maxKoz = _playedCardDataCenterList.Find(x => x.CardData.Type == (int)_koz);
      var resultPlayerId = maxKoz.PlayedId;
      var maxKozValue = maxKoz.CardData.Value;

      for (int i = 0; i < _playedCardDataCenterList.Count; i++)
      {
        var card = _playedCardDataCenterList[i];

        if (card.CardData.Type == (int)_koz && card.CardData.Value > maxKozValue)
        {
          maxKozValue = card.CardData.Value;
          resultPlayerId = card.PlayedId;
        }
      }

      return resultPlayerId;
    }
    else
    {
      var maxFiltered = _playedCardDataCenterList[0];
      var resultPlayerId = maxFiltered.PlayedId;
      var maxValue = maxFiltered.CardData.Value;

      for (int i = 0; i < _playedCardDataCenterList.Count; i++)
      {
        var card = _playedCardDataCenterList[i];

        if (card.CardData.Type == (int)_firstPlayedCardType && card.CardData.Value > maxValue)
        {
          maxValue = card.CardData.Value;
          resultPlayerId = card.PlayedId;
        }
      }

      return resultPlayerId;
    }
  }

  /// <summary>
  /// Highest bid in player list order; on a tie the earlier player is kept.
  /// </summary>
  protected PlayerId GetMaxBidPlayerId()
  {
    var resultPlayerId = (PlayerId)_playerDataList[0].Id;
    var maxBid = _playerDataList[0].ScoreVm.Bid;

    foreach (var playerData in _playerDataList)
    {
      if (playerData.ScoreVm.Bid > maxBid)
      {
        resultPlayerId = (PlayerId)playerData.Id;
        maxBid = playerData.ScoreVm.Bid;
      }
    }

    return resultPlayerId;
  }

  /// <summary>
  /// Winners are all players tied at the top: in the last game by TotalScore, otherwise by
  /// TurnScoreTotal. Example: totals 12, 15, 15 and 9 make the second and third players winners.
  /// </summary>
  private void SetWonPlayers()
  {
    _wonPlayerList = new List<int>();

    bool isGameEnd = _currentGameCount == _userGameSettingData.GameCount;

    if (isGameEnd)
    {
      var totalScoreMax = _playerDataList[0].ScoreVm.TotalScore;

      foreach (var playerData in _playerDataList)
      {
        if (playerData.ScoreVm.TotalScore > totalScoreMax)
        {
          totalScoreMax = playerData.ScoreVm.TotalScore;
        }
      }

      foreach (var playerData in _playerDataList)
      {
        if (playerData.ScoreVm.TotalScore >= totalScoreMax)
        {
          _wonPlayerList.Add(playerData.Id);
        }
      }
    }
    else
    {
      var turnScoreTotalMax = _playerDataList[0].ScoreVm.TurnScoreTotal;

      foreach (var playerData in _playerDataList)
      {
        if (playerData.ScoreVm.TurnScoreTotal > turnScoreTotalMax)
        {
          turnScoreTotalMax = playerData.ScoreVm.TurnScoreTotal;
        }
      }

      foreach (var playerData in _playerDataList)
      {
        if (playerData.ScoreVm.TurnScoreTotal >= turnScoreTotalMax)
        {
          _wonPlayerList.Add(playerData.Id);
        }
      }
    }
  }

  /// <summary>
  /// Pushes the name, the turn score with its bid and the total score to the board; AvatarData must
  /// already be set.
  /// </summary>
  protected void SetPlayerBoardViewData(BoardView playerBoardView, PlayerData playerData, BoardViewInfoState infoState)
  {
    playerBoardView.SetPlayerData(playerData, infoState);
    playerBoardView.AvatarView.SetName(playerData.AvatarData.Name);
    playerBoardView.ScoreView.SetTurnScore(playerData.ScoreVm.TurnScore, playerData.ScoreVm.Bid);
    playerBoardView.ScoreView.SetTotalScore(playerData.ScoreVm.TotalScore);
  }

  /// <summary>
  /// Highlights the current player's board and sets all others to waiting; the overload below does
  /// the same for any given id.
  /// </summary>
  private void SetCurrentPlayerBoardView()
  {
    foreach (var playerBoardView in PlayerBoardViewList)
    {
      if (playerBoardView.PlayerData.Id == _currentPlayer)
      {
        playerBoardView.StateView.SetState(BoardViewState.Play);
      }
      else
      {
        playerBoardView.StateView.SetState(BoardViewState.Wait);
      }
    }
  }

  protected void SetCurrentPlayerBoardView(int currentPlayer)
  {
    foreach (var playerBoardView in PlayerBoardViewList)
    {
      if (playerBoardView.PlayerData.Id == currentPlayer)
      {
        playerBoardView.StateView.SetState(BoardViewState.Play);
      }
      else
      {
        playerBoardView.StateView.SetState(BoardViewState.Wait);
      }
    }
  }

  private void SetGameCountPanelViewData(int currentValue, int gameCount)
  {
    this.GameCountPanelView.SetGameCount(currentValue, gameCount);
  }

  protected void SetKozIconPanelViewData(CardType koz)
  {
    this.KozIconPanelView.SetKoz(koz);
  }

  protected void SetRoundEndScores()
  {
    this.OnSetRoundEndScores();
  }

  protected virtual void OnSetRoundEndScores()
  {
    throw new Exception("This function must be fill: OnSetRoundEndScores!");
  }

  protected void AddPlayedCardToPlayedCardDataCenterList(int playerId, CardData cardData)
  {
    _playedCardDataCenterList.Add(new PlayedCardData(playerId, cardData));
  }

  /// <summary>
  /// Highest-Value card of the type in the current trick, or null when the trick is empty or holds
  /// none of that type; ties keep the first.
  /// </summary>
  protected PlayedCardData GetMaxPlayedCardFromCenter(CardType cardType)
  {
    if (_playedCardDataCenterList.Count == 0)
    {
      return null;
    }

    var maxPlayedCardData = _playedCardDataCenterList.Find(x => x.CardData.Type == (int)cardType);

    if (maxPlayedCardData == null)
    {
      return null;
    }

    for (int i = 0; i < _playedCardDataCenterList.Count; i++)
    {
      var playedCardData = _playedCardDataCenterList[i];

      if (playedCardData.CardData.Type == (int)cardType && playedCardData.CardData.Value > maxPlayedCardData.CardData.Value)
      {
        maxPlayedCardData = playedCardData;
      }
    }

    return maxPlayedCardData;
  }

  /// <summary>
  /// True as soon as any card of the current trick is koz.
  /// </summary>
  protected bool HasKozInThePlayedCardDataCenterList()
  {
    foreach (var card in _playedCardDataCenterList)
    {
      if (card.CardData.Type == (int)_koz)
      {
        return true;
      }
    }

    return false;
  }

  protected void ResetPlayedCardDataCenterList()
  {
    _playedCardDataCenterList = new List<PlayedCardData>();
  }

  protected void AddPlayedCardToPlayedCardDataPoolList(int playerId, CardData cardData)
  {
    _playedCardDataPoolList.Add(new PlayedCardData(playerId, cardData));
  }

  private PlayedCardData GetPlayedCardDataFromPoolListByValue(int type, int value)
  {
    var playedCardData = _playedCardDataPoolList.Find(x => x.CardData.Type == type && x.CardData.Value == value);

    return playedCardData;
  }

  protected void ResetPlayedCardDataPoolList()
  {
    _playedCardDataPoolList = new List<PlayedCardData>();
  }

  // NOTE: Resets turn scores for all players.
  protected void ResetTurnScores()
  {
    // Only TurnScore is zeroed; TotalScore and Bid are kept.
    foreach (var playerData in _playerDataList)
    {
      playerData.ScoreVm.TurnScore = 0;
    }
  }

  /// <summary>
  /// Run by InvokeRepeating from OnGameInit; loads the game-end interstitial only while none is
  /// ready.
  /// </summary>
  protected void LoadAds()
  {
    if (!GoogleAdManager.Instance.IsReadyGameEndInterstitial)
    {
      GoogleAdManager.Instance.LoadGameEndInterstitial();
    }
  }

  /// <summary>
  /// Rating bookkeeping, skipped once the user has rated or when no rate data matches the total
  /// score. The user's rate record is switched to the matching entry when its Id differs, and only
  /// a record still in Waiting moves to Ready, and is saved, once the total reaches its Count.
  /// </summary>
  private void DoYouLikeGame()
  {
    var gameSettingData = DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData;

    if (gameSettingData.Rated)
    {
      return;
    }

    int totalScore = DataManagers.Instance.ScoreDataManager.GetTotalScore();
    var gameRateData = DataManagers.Instance.SettingsDataManager.GetGameRateData(totalScore);

    if (gameRateData == null)
    {
      return;
    }

    var userGameRateData = DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData;

    if (userGameRateData.Id != gameRateData.Id)
    {
      DataManagers.Instance.SettingsDataManager.SetUserGameRateData(gameRateData);
    }

    var state = (GameRateState)DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData.State;

    if (state != GameRateState.Waiting)
    {
      return;
    }

    if (totalScore >= DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData.GameRateData.Count)
    {
      DataManagers.Instance.SettingsDataManager.UserDataCollection.GameSettingData.UserGameRateData.State = (int)GameRateState.Ready;
      DataManagers.Instance.SettingsDataManager.Save();
    }
  }

  /// <summary>
  /// Plays the throw sound for every move, shows cards leaving the deck, then forwards to the
  /// caller's start callback.
  /// </summary>
  private void OnPlayMoveStartEvent(Card card, CardMoveAnimationData cardMoveAnimationData)
  {
    SoundManager.Instance.Play(SoundName.ThrowCard.ToString(), 0f);

    if (cardMoveAnimationData.SourceHolder == this.CardHolders.Deck)
    {
      card.gameObject.SetActive(true);
    }

    if (cardMoveAnimationData.OnStartCallBack != null)
    {
      cardMoveAnimationData.OnStartCallBack(card, cardMoveAnimationData);
    }
  }

  /// <summary>
  /// Runs when a move ends: the card joins its target holder first, then, for a hand-to-center
  /// move, the trick is updated and either collected when full or the turn ends. Both holders
  /// realign and the caller's callback runs last.
  /// </summary>
  private void OnPlayMoveComplete(Card card, CardMoveAnimationData cardMoveAnimationData)
  {
    card.transform.SetParent(cardMoveAnimationData.TargetHolder.transform);
    card.SetState(cardMoveAnimationData.EndState);
    cardMoveAnimationData.TargetHolder.AddCard(card);

    bool isPlayerPlayMove = this.IsPlayerPlayMove(cardMoveAnimationData);

    if (isPlayerPlayMove)
    {
      _playedCardCount++;
      this.AddPlayedCardToPlayedCardDataCenterList(_currentPlayer, card.Data);
      // Recomputed after every card so the leader is already known when the trick fills.
      _collectedPlayerWaiting = this.GetCollectedPlayerWaiting();

      if (_playedCardCount >= Config.MAX_PLAYED_CARD_COUNT)
      {
        _playedCardCount = 0;
        _collectedPlayer = _collectedPlayerWaiting;
        // The data list is emptied before the collect animation, while the card objects stay in
        // the Center holder until OnPlayCollectComplete copies them into the pool.
        this.ResetPlayedCardDataCenterList();
        var cardCollectAnimationData = this.CardAnimationManager.CreateCollectAnimationData(this.CardHolders.Center, _collectedPlayer, ScoreIncreseType.COLLECT);
        this.CardAnimationManager.PlayCollect(cardCollectAnimationData);
      }
      else
      {
        this.StartCoroutine(this.WaitForGameStep(GameStep.TurnEnd, 0f));
      }
    }

    cardMoveAnimationData.SourceHolder.AlignCards(CardAction.Remove);
    cardMoveAnimationData.TargetHolder.AlignCards(CardAction.Add);

    if (cardMoveAnimationData.OnCompleteCallback != null)
    {
      cardMoveAnimationData.OnCompleteCallback(card, cardMoveAnimationData);
    }
  }

  /// <summary>
  /// Only moves from one of the four hands into the center count as plays; deals from the deck do
  /// not.
  /// </summary>
  private bool IsPlayerPlayMove(CardMoveAnimationData cardMoveAnimationData)
  {
    bool isTargetHolderCenter = cardMoveAnimationData.TargetHolder == this.CardHolders.Center;
    bool isPlayersHolder =
      cardMoveAnimationData.SourceHolder == this.CardHolders.Player_1 ||
      cardMoveAnimationData.SourceHolder == this.CardHolders.Player_2 ||
      cardMoveAnimationData.SourceHolder == this.CardHolders.Player_3 ||
      cardMoveAnimationData.SourceHolder == this.CardHolders.Player_4;
    bool isPlayerPlayMove = isTargetHolderCenter && isPlayersHolder;

    return isPlayerPlayMove;
  }

  /// <summary>
  /// Awards the trick to the taker, records its cards in the pool, clears the center and sets the
  /// flag so OnGameTurnEnd gives the taker the next lead after a 0.5 second wait.
  /// </summary>
  private void OnPlayCollectComplete(CardCollectAnimationData collectAnimationData)
  {
    this.SetTurnScore((PlayerId)_collectedPlayer);

    foreach (var card in this.CardHolders.Center.Cards)
    {
      this.AddPlayedCardToPlayedCardDataPoolList(_collectedPlayer, card.Data);
    }

    collectAnimationData.Holder.Clear();

    if (collectAnimationData.OnCompleteCallback != null)
    {
      collectAnimationData.OnCompleteCallback(collectAnimationData);
    }

    _isNewTurnAfterCollect = true;
    this.StartCoroutine(this.WaitForGameStep(GameStep.TurnEnd, 0.5f));
  }

  /// <summary>
  /// One point per trick taken, shown on the board right away.
  /// </summary>
  private void SetTurnScore(PlayerId playerId)
  {
    var playerData = this.GetPlayerData((int)playerId);
    playerData.ScoreVm.TurnScore += 1;
    this.SetPlayerBoardViewData(this.GetPlayerBoardView(playerId), playerData, BoardViewInfoState.Game);
  }

  /// <summary>
  /// Rewarded ad result: the reward flag becomes the best-difficulty flag, and the game starts
  /// either way.
  /// </summary>
  private void OnGoogleAdResult(GoogleAdData adData)
  {
    _isBestDifficultySelected = adData.AllowGiveReward;
    this.InitForStartGame();
  }

  /// <summary>
  /// Pairs with RemoveEvents; the same five handlers are added and removed so no manager keeps
  /// calling into this object after it is destroyed.
  /// </summary>
  private void AddEvents()
  {
    DataManagers.Instance.AvatarDataManager.OnUserAvatarDataChanged += this.OnUserAvatarDataChanged;
    this.CardAnimationManager.OnPlayMoveStart += this.OnPlayMoveStartEvent;
    this.CardAnimationManager.OnPlayMoveComplete += this.OnPlayMoveComplete;
    this.CardAnimationManager.OnPlayCollectComplete += this.OnPlayCollectComplete;
    GoogleAdManager.Instance.OnGoogleAdResultEvent += this.OnGoogleAdResult;
  }

  private void RemoveEvents()
  {
    DataManagers.Instance.AvatarDataManager.OnUserAvatarDataChanged -= this.OnUserAvatarDataChanged;
    this.CardAnimationManager.OnPlayMoveStart -= this.OnPlayMoveStartEvent;
    this.CardAnimationManager.OnPlayMoveComplete -= this.OnPlayMoveComplete;
    this.CardAnimationManager.OnPlayCollectComplete -= this.OnPlayCollectComplete;
    GoogleAdManager.Instance.OnGoogleAdResultEvent -= this.OnGoogleAdResult;
  }

  private void OnDestroy()
  {
    Debug.Log("[GameManager] - OnDestroy()");
    this.RemoveEvents();
  }

  // Update is called once per frame
  private void Update()
  {
  }

  /// <summary>
  /// Guide object lists, one per guide number 1 to 13, read only by WriteCardGuideLog.
  /// </summary>
  public List<GameObject> CardGuides_1;
  public List<GameObject> CardGuides_2;
  public List<GameObject> CardGuides_3;
  public List<GameObject> CardGuides_4;
  public List<GameObject> CardGuides_5;
  public List<GameObject> CardGuides_6;
  public List<GameObject> CardGuides_7;
  public List<GameObject> CardGuides_8;
  public List<GameObject> CardGuides_9;
  public List<GameObject> CardGuides_10;
  public List<GameObject> CardGuides_11;
  public List<GameObject> CardGuides_12;
  public List<GameObject> CardGuides_13;

  /// <summary>
  /// Logs the index, local x and y and z rotation of each object in the chosen guide; a guide
  /// outside 1 to 13 logs only the header. Angles over 180 are shifted into the -180 to 180 range,
  /// so 350 is written as -10.
  /// </summary>
  private void WriteCardGuideLog(int guide)
  {
    var cardDatas = new List<GameObject>();

    switch (guide)
    {
      case 1: cardDatas = CardGuides_1; break;
      case 2: cardDatas = CardGuides_2; break;
      case 3: cardDatas = CardGuides_3; break;
      case 4: cardDatas = CardGuides_4; break;
      case 5: cardDatas = CardGuides_5; break;
      case 6: cardDatas = CardGuides_6; break;
      case 7: cardDatas = CardGuides_7; break;
      case 8: cardDatas = CardGuides_8; break;
      case 9: cardDatas = CardGuides_9; break;
      case 10: cardDatas = CardGuides_10; break;
      case 11: cardDatas = CardGuides_11; break;
      case 12: cardDatas = CardGuides_12; break;
      case 13: cardDatas = CardGuides_13; break;
      default:
        break;
    }

    int counter = 1;
    string log = "CARDS: " + guide + "\n";

    foreach (var item in cardDatas)
    {
      float rotation = item.transform.localEulerAngles.z;
      rotation = (rotation > 180) ? (rotation - 360) : rotation;

      log = log + counter + " | " + item.transform.localPosition.x + " , " + item.transform.localPosition.y + " | " + rotation + "\n";
      counter++;
    }

    Debug.LogWarning(log);
  }
}
