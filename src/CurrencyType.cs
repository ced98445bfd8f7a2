/// <summary>
/// Currency kinds: score and social, numbered from one.
/// </summary>
public enum CurrencyType
{
    Score = 1,
    Social = 2
}
