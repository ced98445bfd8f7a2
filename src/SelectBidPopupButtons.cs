/*
 * Holds the list of bid buttons for one button set.
 */
using System.Collections.Generic;
using valvador.core;

public class SelectBidPopupButtons : NBehaviour
{
    public List<SelectBidPopupButton> ButtonList;
}
