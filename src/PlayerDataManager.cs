/*
 * Keeps the static player list from XML and the saved per-player scores, and links the two at
 * runtime. InjectData gives each player an avatar from the avatar manager. It also points each
 * saved score record at its player by Id. It runs after load, after reset, and whenever the user's
 * avatar changes. Score changes alter only the record in memory until OnSave writes it to
 * persistent storage.
 */
using valvador.data;
using valvador.data.managers;
using valvador.data.providers;

public class PlayerDataManager : NDataManager
{
    #region Fields

    public NDataCollection<PlayerData> DataCollection;
    public NUserDataCollection<UserPlayerData> UserDataCollection;

    #endregion
    
    #region Custom Functions

    /// <summary>
    /// Gets the player data.
    /// </summary>
    public PlayerData GetPlayerData(int id)
    {
        return DataCollection.DataList.Find(x => x.Id == id);
    }
    
    /// <summary>
    /// Sets the score.
    /// </summary>
    public void SetScore(UserPlayerData userPlayerData, int value)
    {
        // Alters only the in-memory record. OnSave must run for the value to persist; the same
        // holds for IncreaseScore.
        userPlayerData.Score = value;
    }
    
    /// <summary>
    /// Increases the score.
    /// </summary>
    public void IncreaseScore(UserPlayerData userPlayerData, int value)
    {
        userPlayerData.Score += value;
    }
    
    #endregion
    
    #region DataManager Overrides

    protected override void OnInit()
    {
        // The user player follows a change of the user's avatar, so later matches show it too.
        DataManagers.Instance.AvatarDataManager.OnUserAvatarDataChanged += x => InjectData();
    }

    protected override void OnLoad()
    {
        DataCollection = NXmlDataProvider.LoadFromResource<NDataCollection<PlayerData>>("data/xml/init/init_player");
        UserDataCollection = NXmlDataProvider.LoadFromPersistent<NUserDataCollection<UserPlayerData>>("user_player");

        // A null result means nothing was saved yet, so Reset brings in the bundled defaults.
        if (UserDataCollection == null)
        {
            Reset();
        }

        InjectData();
    }
    
    protected override void OnSave()
    {
        NXmlDataProvider.Save("user_player", UserDataCollection);
    }

    protected override void OnReset()
    {
        UserDataCollection = NXmlDataProvider.LoadFromResource<NUserDataCollection<UserPlayerData>>("data/xml/user/user_player");
        InjectData();
    }

    #endregion

    #region Helper Functions

    private void InjectData()
    {
        foreach (var data in DataCollection.DataList)
        {
            // The user's player takes whatever avatar the user has selected. Every other player
            // uses its fixed AvatarId.
            if (data.Type == PlayerType.User.ToInt())
            {
                data.AvatarData = DataManagers.Instance.AvatarDataManager.UserDataCollection.UserAvatarData.AvatarData;
            }
            else
            {
                data.AvatarData = DataManagers.Instance.AvatarDataManager.GetAvatarData(data.AvatarId);
            }
        }
        
        foreach (var data in UserDataCollection.DataList)
        {
            // List.Find returns null when no static player has this Id, which leaves PlayerData
            // null.
            var playerData = GetPlayerData(data.Id);
            data.PlayerData = playerData;
        }
    }
    
    #endregion
}
