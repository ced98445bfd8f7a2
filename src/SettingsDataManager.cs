using System.Linq;
using valvador.data;
using valvador.data.managers;
using valvador.data.providers;

/// <summary>
/// Static settings paired with a saved user copy, plus the rate-prompt thresholds.
/// </summary>
public class SettingsDataManager : NDataManager
{
    #region Fields

    public SettingsDataCollection DataCollection;
    public UserSettingsDataCollection UserDataCollection;
    #endregion
    
    #region Custom Functions

    /// <summary>
    /// Gets the app setting data.
    /// </summary>
    public AppSettingData GetAppSettingData()
    {
        return DataCollection.AppSettingData;
    }
    
    /// <summary>
    /// Gets the user app setting data.
    /// </summary>
    public UserAppSettingData GetUserAppSettingData()
    {
        return UserDataCollection.AppSettingData;
    }

    /// <summary>
    /// Gets the game setting data.
    /// </summary>
    public GameSettingData GetGameSettingData()
    {
        return DataCollection.GameSettingData;
    }
    
    /// <summary>
    /// Gets the user game setting data.
    /// </summary>
    public UserGameSettingData GetUserGameSettingData()
    {
        return UserDataCollection.GameSettingData;
    }

    /// <summary>
    /// Gets the game rate data.
    /// </summary>
    public GameRateData GetGameRateData(int count)
    {
        for (var i = DataCollection.GameSettingData.GameRateDataList.Count - 1; i >= 0; i--)
        {
            var data = DataCollection.GameSettingData.GameRateDataList[i];
            if (data.Count <= count)
            {
                return data;
            }
        }

        return null;
    }
    
    /// <summary>
    /// Sets the user game rate data.
    /// </summary>
    public void SetUserGameRateData(GameRateData gameRateData)
    {
        // Id and State are copied so they survive saving, since the link itself is not serialized.
        UserDataCollection.GameSettingData.UserGameRateData.Id = gameRateData.Id;
        UserDataCollection.GameSettingData.UserGameRateData.State = gameRateData.State;
        UserDataCollection.GameSettingData.UserGameRateData.GameRateData = gameRateData;
    }
    
    /// <summary>
    /// Sets the user game type.
    /// </summary>
    public void SetUserGameType(int gameTypeId)
    {
        // An unknown id leaves GameType null, but the id is still stored.
        var gameType = DataCollection.GameSettingData.GameTypeList.Find(x => x.Id == gameTypeId);
        UserDataCollection.GameSettingData.GameTypeId = gameTypeId;
        UserDataCollection.GameSettingData.GameType = gameType;
    }
    
    /// <summary>
    /// Sets the user game count.
    /// </summary>
    public void SetUserGameCount(int gameCount)
    {
        UserDataCollection.GameSettingData.GameCount = gameCount;
    }

    /// <summary>
    /// Sets the user game has upper.
    /// </summary>
    public void SetUserGameHasUpper(bool hasUpper)
    {
        UserDataCollection.GameSettingData.HasUpper = hasUpper;
    }
    
    /// <summary>
    /// Sets the rate.
    /// </summary>
    public void SetRate(bool value)
    {
        UserDataCollection.GameSettingData.Rated = value;
    }
    
    /// <summary>
    /// Creates the game rate data list.
    /// </summary>
    private void CreateGameRateDataList()
    {
        for (int i = 1, count = 1000; i < count; i++)
        {
            var data = CreateGameRateData(i, i * 1000, GameRateState.Waiting);
            DataCollection.GameSettingData.GameRateDataList.Add(data);
        }
    }
    
    /// <summary>
    /// Creates the game rate data.
    /// </summary>
    private GameRateData CreateGameRateData(int id, int count, GameRateState state)
    {
        return new GameRateData{Id = id, Count = count, State = state.ToInt()};
    }

    #endregion
    
    #region DataManager Overrides

    protected override void OnLoad()
    {
        DataCollection = NXmlDataProvider.LoadFromResource<SettingsDataCollection>("data/xml/init/init_setting");
        // Null when nothing is saved yet, and then Reset loads the defaults.
        UserDataCollection = NXmlDataProvider.LoadFromPersistent<UserSettingsDataCollection>("user_setting");
        
        if (UserDataCollection == null)
        {
            Reset();
        }
        else
        {
            InjectData();
        }
    }
    
    protected override void OnSave()
    {
        NXmlDataProvider.Save("user_setting", UserDataCollection);
    }

    protected override void OnReset()
    {
        UserDataCollection = NXmlDataProvider.LoadFromResource<UserSettingsDataCollection>("data/xml/user/user_setting");
        InjectData();
    }

    #endregion

    #region Helper Functions

    private void InjectData()
    {
        // Both collections must be loaded, because each link reads the static data.
        UserDataCollection.AppSettingData.AppSettingData = DataCollection.AppSettingData;
        UserDataCollection.GameSettingData.GameType = DataCollection.GameSettingData.GameTypeList.Find(x => x.Id == UserDataCollection.GameSettingData.GameTypeId);
        // Thresholds are generated only while the user has not rated.
        if (!UserDataCollection.GameSettingData.Rated)
        {
            CreateGameRateDataList();
        }
        
        // This runs after the generated entries are added, so a saved generated id matches too.
        UserDataCollection.GameSettingData.UserGameRateData.GameRateData = DataCollection.GameSettingData.GameRateDataList.Find(x => x.Id == UserDataCollection.GameSettingData.UserGameRateData.Id);
    }
    
    #endregion
}
