/*
 * Theme entry from XML with colors and a price. ThemeDataManager orders the loaded entries by
 * Price.Value, ascending.
 */
using System;
using System.Collections.Generic;
using valvador.data.managers.currency;

public class ThemeData
{
    public int Id;
    public int Order;
    public string Name;
    public string Title;
    public int Type;
    public string IconSpriteName;
    public string CardSpriteName;
    public List<ThemeColor> ThemeColors;
    public NCurrencyData Price;
}
