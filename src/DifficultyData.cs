/// <summary>
/// A computer difficulty level: how many aces and trumps go to the bottom of the deck, and its
/// weight in the random pick.
/// </summary>
public class DifficultyData
{
    public int Id;
    public int Count_AS;
    public int Count_Koz;
    public int Ratio;

    public DifficultyData()
    {
    }

    public DifficultyData(int id, int countAs, int countKoz, int ratio)
    {
        Id = id;
        Count_AS = countAs;
        Count_Koz = countKoz;
        Ratio = ratio;
    }
}
