/*
 * Holds tag and input-axis names as compile-time constants, so scripts can refer to them without
 * retyping the strings.
 */
using UnityEngine;

public class GlobalVariables
{
    public const string TAGFLOOR = "Floor"; 
    public const string TAGPLAYER = "Player";
    public const string AXISHORIZONTAL1 = "Horizontal1";
    public const string AXISVERTICAL1 = "Vertical1";
    public const string AXISHORIZONTAL2 = "Horizontal2";
    public const string AXISVERTICAL2 = "Vertical2";
}
