using System.Collections.Generic;
using valvador.data;
using valvador.data.managers;
using valvador.data.providers;

/// <summary>
/// Static avatars plus the user's saved avatar. Subscribers hear about each change of it.
/// </summary>
public class AvatarDataManager : NDataManager
{
    #region Fields

    public NDataCollection<AvatarData> DataCollection;
    public UserAvatarDataCollection UserDataCollection;

    #endregion

    #region Events

    public event UserAvatarDataChangedEvent OnUserAvatarDataChanged;

    #endregion

    #region Custom Functions

    /// <summary>
    /// Gets the avatar data; null when no entry has this id.
    /// </summary>
    public AvatarData GetAvatarData(int id)
    {
        return DataCollection.DataList.Find(x => x.Id == id);
    }

    /// <summary>
    /// Gets the avatar data list of one AvatarType.
    /// </summary>
    public List<AvatarData> GetAvatarDataList(int type)
    {
        return DataCollection.DataList.FindAll(x => x.Type == type);
    }

    /// <summary>
    /// That many different avatars of the type, in random order.
    /// </summary>
    public List<AvatarData> GetRandomAvatarDataList(int type, int count)
    {
        var dataList = GetAvatarDataList(type);
        var result = new List<AvatarData>();

        while (result.Count < count && dataList.Count > 0)
        {
            var data = dataList[UnityEngine.Random.Range(0, dataList.Count)];
            dataList.Remove(data);
            result.Add(data);
        }

        return result;
    }

    /// <summary>
    /// Stores the user's avatar, saves it and tells the subscribers.
    /// </summary>
    public void SetUserAvatarData(AvatarData avatarData)
    {
        UserDataCollection.UserAvatarData = new UserAvatarData { Id = avatarData.Id, AvatarData = avatarData };
        Save();

        if (OnUserAvatarDataChanged != null)
        {
            OnUserAvatarDataChanged.Invoke(UserDataCollection.UserAvatarData);
        }
    }

    #endregion

    #region DataManager Overrides

    protected override void OnLoad()
    {
        DataCollection = NXmlDataProvider.LoadFromResource<NDataCollection<AvatarData>>("data/xml/init/init_avatar");
        UserDataCollection = NXmlDataProvider.LoadFromPersistent<UserAvatarDataCollection>("user_avatar");

        if (UserDataCollection == null)
        {
            Reset();
        }

        InjectData();
    }

    protected override void OnSave()
    {
        NXmlDataProvider.Save("user_avatar", UserDataCollection);
    }

    protected override void OnReset()
    {
        UserDataCollection = NXmlDataProvider.LoadFromResource<UserAvatarDataCollection>("data/xml/user/user_avatar");
        InjectData();
    }

    #endregion

    #region Helper Functions

    private void InjectData()
    {
        UserDataCollection.UserAvatarData.AvatarData = GetAvatarData(UserDataCollection.UserAvatarData.Id);
    }

    #endregion

    #region EventDelegates

    public delegate void UserAvatarDataChangedEvent(UserAvatarData userAvatarData);

    #endregion
}
