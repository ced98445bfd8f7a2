/// <summary>
/// Popup names, passed to PopupManager.Show as their ToString text, so renaming a member changes
/// the key; also rank list carousel item states and the game-end and rank-unlock result callbacks.
/// </summary>
public enum PopupName
{
    ConfirmPopup = 1,
    SettingsPopup = 2,
    ShopPopup = 3,
    InfoPopup = 4,
    AvatarSelectPopup = 5,
    SelectKozPopup = 6,
    SelectBidPopup = 7,
    GameRoundEndPopup = 8,
    GameWonPopup = 9,
    GameLostPopup = 10,
    RankListPopup = 11,
    RankUnlockPopup = 12
}

public enum RankListPopupCarouselItemState
{
    Normal = 1,
    Selected = 2,
    Locked = 3
}

public delegate void GameEndPopupResultEvent(GameEndPopupData popupData);
public delegate void RankUnlockPopupResultEvent(RankUnlockPopupData popupData);
