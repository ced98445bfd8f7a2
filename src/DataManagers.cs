/*
 * A single lazily created instance owns one object of each data manager type and runs their Init,
 * Load, Save and Reset hooks over one fixed list. Create builds the managers and that list. Init,
 * Load, Save and Reset then walk the list front to back, so a manager's place in the list decides
 * which others have already run. The properties give other code direct access to each manager.
 */
using System.Collections.Generic;

/// <summary>
/// Holds every data manager. Load runs them in dependency order: avatars before players, cards and
/// themes before ThemeManager.Init.
/// </summary>
public class DataManagers
{
    static DataManagers _instance = null;
    public static DataManagers Instance
    {
        get
        {
            // The first access builds the object, but it holds no managers until Create runs.
            if (_instance == null)
            {
                _instance = new DataManagers();
            }

            return _instance;
        }
    }

    public SettingsDataManager SettingsDataManager { get; private set; }
    public LanguageDataManager LanguageDataManager { get; private set; }
    public TranslationDataManager TranslationDataManager { get; private set; }
    public CardDataManager CardDataManager { get; private set; }
    public ScoreDataManager ScoreDataManager { get; private set; }
    public ThemeDataManager ThemeDataManager { get; private set; }
    public AvatarDataManager AvatarDataManager { get; private set; }
    public PlayerDataManager PlayerDataManager { get; private set; }
    public DifficultyDataManager DifficultyDataManager { get; private set; }
    public AchievementDataManager AchievementDataManager { get; private set; }

    List<valvador.data.managers.NDataManager> _managers;

    public void Create()
    {
        SettingsDataManager = new SettingsDataManager();
        LanguageDataManager = new LanguageDataManager();
        TranslationDataManager = new TranslationDataManager();
        CardDataManager = new CardDataManager();
        ScoreDataManager = new ScoreDataManager();
        ThemeDataManager = new ThemeDataManager();
        AvatarDataManager = new AvatarDataManager();
        PlayerDataManager = new PlayerDataManager();
        DifficultyDataManager = new DifficultyDataManager();
        AchievementDataManager = new AchievementDataManager();

        // This order is the run order of every hook below: Settings runs first and Achievement
        // last.
        _managers = new List<valvador.data.managers.NDataManager>
        {
            SettingsDataManager, LanguageDataManager, TranslationDataManager, CardDataManager, ScoreDataManager,
            ThemeDataManager, AvatarDataManager, PlayerDataManager, DifficultyDataManager, AchievementDataManager
        };
    }

    /// <summary>
    /// Create must have run before this, because until then _managers is null and the call throws.
    /// </summary>
    public void Init()
    {
        _managers.ForEach(x => x.Init());
    }

    public void Load()
    {
        _managers.ForEach(x => x.Load());
    }

    public void Save()
    {
        _managers.ForEach(x => x.Save());
    }

    /// <summary>
    /// Every manager back to its bundled defaults, then saved so.
    /// </summary>
    public void Reset()
    {
        // Each manager resets in memory in list order, and the Save call after it then writes
        // every manager out.
        _managers.ForEach(x => x.Reset());
        Save();
    }
}
