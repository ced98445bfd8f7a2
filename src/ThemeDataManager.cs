/*
 * Loads the theme catalog and the user's saved theme, links the saved Id to its catalog entry, and
 * announces theme changes. SelectTheme replaces the saved selection with a new record and raises
 * OnThemeSelect. It leaves writing to OnSave. After load the catalog is sorted by price, so list
 * order can differ from XML order.
 */
using valvador.data;
using valvador.data.managers;
using valvador.data.providers;
using UnityEngine;

public class ThemeDataManager : NDataManager
{
    #region Fields

    public NDataCollection<ThemeData> DataCollection;
    public UserThemeDataCollection UserDataCollection;
    
    #endregion
    
    #region Events

    /// <summary>
    /// Raised from SelectTheme after the saved selection has been replaced.
    /// </summary>
    public event ThemeSelectEvent OnThemeSelect;
    
    #endregion
    
    #region Custom Functions

    private UserThemeData CreateUserThemeData(ThemeData themeData)
    {
        return new UserThemeData{Id = themeData.Id, ThemeData = themeData};
    }

    /// <summary>
    /// Selects the theme.
    /// </summary>
    public void SelectTheme(ThemeData themeData)
    {
        // A new record replaces the old one instead of editing it, so anything still holding the
        // previous UserThemeData keeps the old values.
        var selectedUserThemeData = CreateUserThemeData(themeData); 
        UserDataCollection.UserThemeData = selectedUserThemeData;
        
        if (OnThemeSelect != null)
        {
            OnThemeSelect.Invoke(selectedUserThemeData);
        }
    }
    
    #endregion
    
    #region DataManager Overrides

    protected override void OnLoad()
    {
        DataCollection = NXmlDataProvider.LoadFromResource<NDataCollection<ThemeData>>("data/xml/init/init_theme");
        UserDataCollection = NXmlDataProvider.LoadFromPersistent<UserThemeDataCollection>("user_theme");

        if (UserDataCollection == null)
        {
            Reset();
        }

        InjectData();
        // Sorting after InjectData leaves the links intact, because they are object references,
        // not indices. List.Sort is unstable, so themes with equal price may change relative
        // order.
        DataCollection.DataList.Sort((p, q) => { return p.Price.Value.CompareTo(q.Price.Value); });
    }
    
    protected override void OnSave()
    {
        NXmlDataProvider.Save("user_theme", UserDataCollection);
    }

    protected override void OnReset()
    {
        UserDataCollection = NXmlDataProvider.LoadFromResource<UserThemeDataCollection>("data/xml/user/user_theme");
        // Must run before SelectTheme below, which reads the ThemeData link set here.
        InjectData();
        // Subscribers such as ThemeManager follow the default theme again.
        SelectTheme(UserDataCollection.UserThemeData.ThemeData);
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Injects the data.
    /// </summary>
    private void InjectData()
    {
        var themeData = DataCollection.DataList.Find(x => x.Id == UserDataCollection.UserThemeData.Id);

        // The saved Id is missing from the catalog, so the code switches to the entry with Id 99.
        // It saves at once, so the next load finds that Id.
        if (themeData == null)
        {
            themeData = DataCollection.DataList.Find(x => x.Id == 99);
            UserDataCollection.UserThemeData.Id = themeData.Id;
            UserDataCollection.UserThemeData.ThemeData = themeData;
            
            Save();
        }
        else
        {
            UserDataCollection.UserThemeData.ThemeData = themeData;
        }
    }

    #endregion

    #region EventDelegates

    /// <summary>
    /// Handlers receive the newly created selection record.
    /// </summary>
    public delegate void ThemeSelectEvent(UserThemeData userThemeData);
    
    #endregion
}
