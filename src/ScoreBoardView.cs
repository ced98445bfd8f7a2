/*
 * Fills the main-menu score board with the total score and a rank display: an unranked title with
 * progress toward the Order 1 threshold, or the current rank's icon and translated name with
 * progress inside the next rank's range. Init runs on awake and again on every language change,
 * and the rank button opens the rank list popup. Listeners are added on awake and removed on
 * destroy.
 */
using valvador.assets;
using valvador.ui.controls.progressBar;
using valvador.ui.view;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu score board
/// </summary>
public class ScoreBoardView : NView
{
    #region Inspector

    public Button BtnRank;
    public Image ImgIconRank;
    public Text TxtRankName;
    public NProgressBar RankProgressBar;

    public ScoreBoardViewItemControl ScoreItemWon;

    #endregion

    #region Overrided methods

    protected override void OnAwake()
    {
        base.OnAwake();
        AddEvents();
        Init();
    }

    #endregion

    #region Public methods

    public void Init()
    {
        int totalScore = DataManagers.Instance.ScoreDataManager.GetTotalScore();
        ScoreItemWon.SetValue(totalScore);

        // Used without a null check, so an Order 1 entry must exist.
        AchievementData firstAchievementData = DataManagers.Instance.AchievementDataManager.GetAchievementDataByOrder(1);
        // At or above this MaxValue, the Order 1 entry itself satisfies the Find in
        // GetCurrentAchievementData, so currentAchievementData below is not null.
        if (totalScore < firstAchievementData.MaxValue)
        {
            ImgIconRank.gameObject.SetActive(false);
            TxtRankName.text = TranslationManager.Instance.GetText("info_rank_0_title");
            TxtRankName.alignment = TextAnchor.MiddleCenter;
            TxtRankName.GetComponent<RectTransform>().anchoredPosition = PositionUtil.SetPositionX(TxtRankName.gameObject, 0);
            
            RankProgressBar.Init(0, firstAchievementData.MaxValue);
            RankProgressBar.SetValue(totalScore);
        }
        else
        {
            AchievementData currentAchievementData = AchievementHelper.GetCurrentAchievementData();
            AchievementData nextAchievementData = AchievementHelper.GetNextAchievementData(currentAchievementData.Order);

            // The icon is chosen by the rank's Id, not its Order.
            string spritePath = "sprites\\icons\\ranks\\icon_rank_" + currentAchievementData.Id;
            ImgIconRank.sprite = NAsset.GetSpriteFromPath(spritePath);
            ImgIconRank.gameObject.SetActive(true);
            TxtRankName.text = TranslationManager.Instance.GetText(currentAchievementData.Name);
            TxtRankName.alignment = TextAnchor.MiddleLeft;
            // Moved right to x 35 and left-aligned next to the now visible icon; the unranked
            // branch centres it at x 0.
            TxtRankName.GetComponent<RectTransform>().anchoredPosition = PositionUtil.SetPositionX(TxtRankName.gameObject, 35);

            if (nextAchievementData != null)
            {
                RankProgressBar.Init(nextAchievementData.MinValue, nextAchievementData.MaxValue);
                RankProgressBar.SetValue(totalScore);
            }
            else
            {
                // With no next rank the bar is simply set full, 100 of 100.
                RankProgressBar.Init(0, 100);
                RankProgressBar.SetValue(100);
            }
        }
    }
    #endregion

    #region Inspector Events

    private void OnBtnRankClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
        PopupManager.Instance.Show(PopupName.RankListPopup.ToString(), null);
    }

    #endregion

    #region Public Events
    public void OnChangeLanguage(LanguageId languageId)
    {
        Init();
    }

    #endregion

    #region Private methods

    private void AddEvents()
    {
        BtnRank.onClick.AddListener(this.OnBtnRankClick);
        // The static manager's event holds this view until OnDestroy unsubscribes it.
        SettingsManager.Instance.OnChangeLanguageEvent += OnChangeLanguage;
    }

    private void RemoveEvents()
    {
        BtnRank.onClick.RemoveListener(this.OnBtnRankClick);
        SettingsManager.Instance.OnChangeLanguageEvent -= OnChangeLanguage;
    }

    private void OnDestroy()
    {
        RemoveEvents();
    }

    #endregion
}
