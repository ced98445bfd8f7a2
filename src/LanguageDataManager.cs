/*
 * Loads the language list from a bundled XML resource and looks entries up by Id. No user data is
 * saved here.
 */
using UnityEngine;
using valvador.data;
using valvador.data.managers;
using valvador.data.providers;

public class LanguageDataManager : NDataManager
{
    #region Fields

    public NDataCollection<LanguageData> DataCollection;

    #endregion

    #region Custom Functions
    
    /// <summary>
    /// Gets the language data.
    /// </summary>
    public LanguageData GetLanguageData(int id)
    {
        // Linear search. It returns null when no entry has this Id.
        return DataCollection.DataList.Find(x => x.Id == id);
    }

    #endregion

    #region DataManager Overrides

    protected override void OnLoad()
    {
        DataCollection = NXmlDataProvider.LoadFromResource<NDataCollection<LanguageData>>("data/xml/init/init_language");
    }

    #endregion
}
