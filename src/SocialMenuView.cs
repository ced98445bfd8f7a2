/*
 * Two menu buttons forward straight to SocialManager to show the leaderboard or the achievements,
 * without the click sound the other menu views play. Listeners are added through Init on awake and
 * removed on destroy.
 */
using valvador.ui.view;
using UnityEngine;
using UnityEngine.UI;

public class SocialMenuView : NView
{
    #region Inspector

    public Button BtnLeaderBoard;
    public Button BtnAchievements;

    #endregion

    #region Overrided methods

    protected override void OnAwake()
    {
        base.OnAwake();
        Init();
    }

    #endregion

    #region Private methods
    private void Init()
    {
        AddEvents();
    }
    #endregion

    #region Inspector Events

    private void OnBtnLeaderBoardClick()
    {
        SocialManager.Instance.ShowLeaderBoard();
    }

    private void OnBtnAchievementsClick()
    {
        SocialManager.Instance.ShowAchievements();
    }

    #endregion

    #region Private methods

    private void AddEvents()
    {
        BtnLeaderBoard.onClick.AddListener(this.OnBtnLeaderBoardClick);
        BtnAchievements.onClick.AddListener(this.OnBtnAchievementsClick);
    }

    private void RemoveEvents()
    {
        BtnLeaderBoard.onClick.RemoveListener(this.OnBtnLeaderBoardClick);
        BtnAchievements.onClick.RemoveListener(this.OnBtnAchievementsClick);
    }

    /// <summary>
    /// Unity calls OnDestroy by name, so it needs no caller and can stay private.
    /// </summary>
    private void OnDestroy()
    {
        RemoveEvents();
    }

    #endregion
}
