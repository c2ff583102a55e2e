using UnityEngine;
using UnityEngine.UI;

// A toggle in a job list showing one club; switching it on selects the club in the parent panel.
public class JobButton : MonoBehaviour
{
    [SerializeField] Toggle _toggle;
    [SerializeField] Text _clubName;
    [SerializeField] ClubBadge _badge;

    private JobsPanel _parentPanel;
    private Club _club;

    private void Awake()
    {
        _toggle.onValueChanged.AddListener(OnToggled);
    }

    public void SetParentPanel(JobsPanel parent)
    {
        _parentPanel = parent;
    }

    public void SetTeam(Club club)
    {
        _club = club;
        _clubName.text = club.ClubName;
        _badge.SetBadge(club);
    }

    public Toggle GetToggle()
    {
        return _toggle;
    }

    public void OnToggled(bool isOn)
    {
        if (isOn)
        {
            _parentPanel.SelectClub(_club);
        }
    }
}
