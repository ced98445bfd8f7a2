using valvador.data;
using valvador.data.managers;
using valvador.data.providers;

/// <summary>
/// Static card list only; it keeps no user copy and saves nothing.
/// </summary>
public class CardDataManager : NDataManager
{
    #region Fields

    public NDataCollection<CardData> DataCollection;

    #endregion

    #region DataManager Overrides

    protected override void OnLoad()
    {
        DataCollection = NXmlDataProvider.LoadFromResource<NDataCollection<CardData>>("data/xml/init/init_card");
    }

    #endregion
}
