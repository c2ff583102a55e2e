using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AlraLix;


public class MatchKit
{
    public sbyte kitStyle;
    public Color color1;
    public Color color2;
}
