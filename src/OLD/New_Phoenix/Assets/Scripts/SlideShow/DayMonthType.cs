/*
 * A day and month pair of public ints; Serializable lets Unity save both fields.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DayMonthType
{
    public int day;
    public int month;
}
