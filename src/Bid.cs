/*
 * Bid choices: PASS is zero and each number name equals its int value.
 */
using valvador.core;

public enum Bid
{
    PASS = 0, 
    One = 1,
    Two = 2, 
    Three = 3,
    Four = 4,
    Five = 5,
    Six = 6,
    Seven = 7,
    Eight = 8,
    Nine = 9,
    Ten = 10,
    Eleven = 11,
    Twelve = 12,
    Thirteen = 13,
}
