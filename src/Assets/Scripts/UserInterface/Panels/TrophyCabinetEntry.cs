using UnityEngine;
using UnityEngine.UI;

// One competition in the trophy cabinet: its trophy, greyed until won, its name and the years it was won.
public class TrophyCabinetEntry : MonoBehaviour
{
	[SerializeField]
	private Image _trophyImage;
	[SerializeField]
	private CompetitionBadge _badge;
	[SerializeField]
	private Text _nameText;
	[SerializeField]
	private Text _yearsText;

	public void SetupTrophy(string competitionID, string yearsWon)
	{
		_nameText.text = CompetitionManager.GetCompetitionName(competitionID);
		_yearsText.text = yearsWon;
		_badge.SetCompetition(competitionID);

		// leagues and the European cups have their own trophy; the badge stands for the domestic cups
		League league = CompetitionManager.GetLeagueByID(competitionID);
		_trophyImage.enabled = league != null || competitionID == "UEFA_1" || competitionID == "UEFA_2";
		if (league != null)
		{
			AvatarManager.Instance.SetTrophy(league._country, false, league._tier, _trophyImage, null);
		}
		else if (_trophyImage.enabled)
		{
			AvatarManager.Instance.SetTrophy(Country.Max, false, competitionID == "UEFA_1" ? 1 : 2, _trophyImage, null);
		}
		_trophyImage.color = string.IsNullOrEmpty(yearsWon) ? Color.gray : Color.white;
	}

	public float GetWidth()
	{
		return GetComponent<RectTransform>().sizeDelta.x;
	}
}
