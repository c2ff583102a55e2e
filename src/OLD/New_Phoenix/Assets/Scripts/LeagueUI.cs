/*
 * Holds a kit description, a signed-byte style code and two Unity colors, with no behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MatchKit
{
    public sbyte kitStyle;
    public Color color1;
    public Color color2;
}
