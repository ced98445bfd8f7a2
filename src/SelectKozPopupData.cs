/// <summary>
/// Holds the chosen CardType in Koz and the callback that receives it after SelectKoz fills it in.
/// </summary>
public class SelectKozPopupData
{
    public CardType Koz;
    public SelectKozPopupResultEvent OnSelectKoz;

    public SelectKozPopupData(SelectKozPopupResultEvent onSelectKoz)
    {
        OnSelectKoz = onSelectKoz;
    }

    public delegate void SelectKozPopupResultEvent(SelectKozPopupData selectKozPopupData);
}
