namespace valvador.data.managers.currency
{
    /// <summary>
    /// A price: Type holds a CurrencyType as int.
    /// </summary>
    public class NCurrencyData
    {
        public int Type;
        public int Value;
    }
}
