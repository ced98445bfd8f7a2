using UnityEngine.UI;
using valvador.assets;
using valvador.core;
using valvador.ui.controls.carousel;

public class ShopPopupCarouselItem : NCarouselItem
{
    public Button BtnTheme;
    public Image ImgIcon;
    public Text TxtTitle;
    public Text TxtState;
    ThemeData _themeData;

    public ThemeData ThemeData { get { return _themeData; } }

    protected override void OnAwake()
    {
        base.OnAwake();
        BtnTheme.onClick.AddListener(OnBtnThemeClick);
    }

    /// <summary>
    /// Shows the title and icon, then Active for the selected theme, Available for another unlocked
    /// one, else the price: points for a Score price, the rate text for a Social one.
    /// </summary>
    public void SetData(ThemeData themeData)
    {
        _themeData = themeData;
        ImgIcon.sprite = NAsset.GetSpriteFromPath(Config.THEME_PATH + "icons\\" + themeData.IconSpriteName);
        TxtTitle.text = themeData.Title;

        if (DataManagers.Instance.ThemeDataManager.UserDataCollection.UserThemeData.Id == themeData.Id)
        {
            TxtState.text = TranslationManager.Instance.GetText("info_active");
        }
        else if (ShopPopup.IsUnlocked(themeData))
        {
            TxtState.text = TranslationManager.Instance.GetText("info_available");
        }
        else if (themeData.Price.Type == CurrencyType.Social.ToInt())
        {
            TxtState.text = TranslationManager.Instance.GetText("info_rate_us");
        }
        else
        {
            TxtState.text = themeData.Price.Value.ToFormat();
        }
    }

    void OnBtnThemeClick()
    {
        SoundManager.Instance.Play(SoundName.ButtonClick.ToString());
        OnItemSelect(this);
    }

    void OnDestroy()
    {
        BtnTheme.onClick.RemoveListener(OnBtnThemeClick);
    }
}
