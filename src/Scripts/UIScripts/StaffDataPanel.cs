/*
 * Holds references to the Text fields that show one staff member's details; they are assigned in
 * the Unity inspector through SerializeField. BringIn adds no behaviour of its own and passes
 * calledByManager on to BasePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaffDataPanel : BasePanel
{
    /// <summary>
    /// These fields are private but still serialized, so each one has to be wired in the inspector
    /// before it holds a non-null Text.
    /// </summary>
    [SerializeField] private Text        _staffName;
    [SerializeField] private Text        _clubName;
    [SerializeField] private Text        _role;
    [SerializeField] private Text        _age;
    [SerializeField] private Text        _nationality;
    [SerializeField] private Text        _sage;
    [SerializeField] private Text        _contractExpiry;
    [SerializeField] private Text        _tier;
    [SerializeField] private Text        _coachingLevel;
    [SerializeField] private Text        _managementStyle;
    [SerializeField] private Text        _playingStyle;
    [SerializeField] private Text        _preferredFormation;
    [SerializeField] private Text        _tactics;
    [SerializeField] private Text        _mentality;
    [SerializeField] private Text        _stat1;
    [SerializeField] private Text        _stat2;
    [SerializeField] private Text        _stat3;
    [SerializeField] private Text        _stat4;
    public override void BringIn(bool calledByManager = false)
    {
        base.BringIn(calledByManager);
    }
}
