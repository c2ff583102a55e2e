using UnityEngine;
using UnityEngine.UI;

public class PlayerStatsEntry : MonoBehaviour
{
	public Avatar _avatar;
	public Text _overall;
	public Text _position;
	public Text _playerName;
	public Text _club;
	public Text _played;
	public Text _goals;
	public Text _gpg;
	public Text _shots;
	public Text _assists;
	public Text _passingAccuracy;
	public Text _fouls;
	public Text _starPlayer;
	[SerializeField]
	private ClubBadge _badge = null;

	public PlayerInfo_Panel playerDataCard;
	public PlayerInfo_Panel youthPlayerDataCard;
	public PlayerInfo_Panel myPlayerDataCards;

	private Player player;

	/// <summary>
	/// Keeps the player so that OnSelectPlayer can open the right info card later.
	/// </summary>
	public void SetPlayer( Player p )
	{
		player = p;

		PlayerSeasonStats stats = p.GetSeasonStats();

		_avatar.SetFromSeed( p._avatarID );
		_avatar.SetPlayerClothes( p.GetKitStyle(), p.GetKitColor( 1 ), p.GetKitColor( 2 ) );
		
		_overall.text = p.GetRoundedOverallRating().ToString();
		_position.text = p.Position.ToString();
		_playerName.text = p.PlayerName;
		_club.text = p.GetClub().ClubName;


		_played.text = stats._matchesPlayed.ToString();
		_goals.text = stats._goals.ToString();
		// Guarded against zero matches and shown with up to two decimals: 3 goals in 4 matches
		// shows 0.75.
		_gpg.text = ( stats._matchesPlayed != 0 ? (float)stats._goals / (float)stats._matchesPlayed : 0f ).ToString( "0.##" );
		_shots.text = stats._shots.ToString();
		_assists.text = stats._assists.ToString();
		// Percentage of all attempted passes, 0 when none were made: 7 of 8 shows 87.5.
		_passingAccuracy.text = ( ( stats._successfulPasses + stats._failedPasses ) != 0 ? (float)stats._successfulPasses / (float)( stats._successfulPasses + stats._failedPasses ) * 100 : 0f ).ToString( "0.##" );
		_fouls.text = stats._fouls.ToString();
		_starPlayer.text = stats._starPlayer.ToString();

		if ( _badge != null )
		{
			_badge.SetBadge( p.GetClub() );
		}
	}

	public void OnSelectPlayer()
	{
		OnSelectPlayerCard(player);
	}

	/// <summary>
	/// Take the player and pass to the playerDatacard to control and update the cards accordingly
	/// </summary>
	void OnSelectPlayerCard(Player selectedPlayer)
	{
		if ( selectedPlayer == null )
		{
			return;
		}

		//We can short circuit here, if ClubID == -10 then we know its a youth player, since we don't need to do any logic for those.
		if (selectedPlayer.ClubID == -10)
		{
			if (playerDataCard != null)
			{
				playerDataCard.SetPlayer(selectedPlayer);
				playerDataCard.BringIn();
			}
			return;
		}

		//Finally, check to see whether it's our player, if so, assign it to this specific panel, otherwise we know it's another club.
		Club myClub = GameController.Instance.GetMyClub();
		if (myClub != null)
		{
			// Players loaned out from our club still open our own card, even though their current
			// club differs.
			if (selectedPlayer.GetClub() == myClub || myClub._squadController.IsLoanedOutFromThisClub(selectedPlayer))
			{
				//My Players
				if (myPlayerDataCards != null)
				{
					myPlayerDataCards.SetPlayer(selectedPlayer);
					myPlayerDataCards.BringIn();
				}
				return;
			}
		}

		//Fallthrough, these are other players
		if (playerDataCard != null)
		{
			playerDataCard.SetPlayer(selectedPlayer);
			playerDataCard.BringIn();
		}

	}
}
