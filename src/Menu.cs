/*
 * Integer ids for the six main menu sections, with max giving their count.
 */
using UnityEngine;

public class Menu
{
    public const int home    = 0;
    public const int race    = 1;
    public const int monster = 2;
    public const int shop    = 3;
    public const int gacha   = 4;
    public const int friend  = 5;
    public const int max     = 6;
}
