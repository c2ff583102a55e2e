/*
 * Fills one row of a prospect list with a player's avatar in the user's club colours, floored
 * rating, name and position. Each SetPlayer overload stores the player and one parent panel while
 * clearing the other, so Pressed later hands the same player back to whichever panel filled the
 * row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProspectListEntry : MonoBehaviour
{
	[SerializeField] Avatar _avatar;
	[SerializeField] Text _ratingText;
	[SerializeField] Text _nameText;
	[SerializeField] Text _positionText;

	private Player _player;

	private AcademyManager_Panel _academyParentPanel;
	private U23ManagerPanel _u23ParentPanel;

	public void SetPlayer(Player player, AcademyManager_Panel parent)
	{
		_player = player;
		_academyParentPanel = parent;
		// Clearing the other parent stops Pressed from going to a panel left over from an earlier
		// use of this row.
		_u23ParentPanel = null;

		_avatar.SetFromSeed(player._avatarID);
		_avatar.SetPlayerClothes(1, Utils.HexToColor(GameController.Instance.GetMyClub().Color1),
			Utils.HexToColor(GameController.Instance.GetMyClub().Color2));

		// Floors rather than rounds, so an Overall of 74.9 shows as 74.
		_ratingText.text = Mathf.FloorToInt(player.Overall).ToString();
		_nameText.text = player.PlayerName + "";
		_positionText.text = player.Position.ToString();

		// The background image is optional; rows without one skip the role colour.
		if(positionBackground != null)
		{
			positionBackground.color = Utils.GetRoleColour(player.Position);
		}
	}

	public void SetPlayer(Player player, U23ManagerPanel parent)
	{
		_player = player;
		_academyParentPanel = null;
		_u23ParentPanel = parent;

		_avatar.SetFromSeed(player._avatarID);
		_avatar.SetPlayerClothes(1, Utils.HexToColor(GameController.Instance.GetMyClub().Color1),
			Utils.HexToColor(GameController.Instance.GetMyClub().Color2));

		_ratingText.text = Mathf.FloorToInt(player.Overall).ToString();
		_nameText.text = player.PlayerName + "";
		_positionText.text = player.Position.ToString();

		if(positionBackground != null)
		{
			positionBackground.color = Utils.GetRoleColour(player.Position);
		}
	}

	public void Pressed()
	{
		// If neither parent is set, the press does nothing.
		if(_academyParentPanel != null)
		{
			_academyParentPanel.PlayerPressed(_player);
		}		
		else if(_u23ParentPanel != null)
		{
			_u23ParentPanel.PlayerPressed(_player);
		}
	}

	[SerializeField]
	public Image positionBackground;

}
