using UnityEngine;
using UnityEngine.UI;

// The first screen of the "User Creation" scene, where a new user is made: his name and nationality, then the
// game's introduction. The interview panel keeps a reference to it.
public class UserCreation : BasePanel
{
	public InputField _firstName;
	public InputField _lastName;
	public InputField _nationality;
	public GameIntro _gameIntro;

	public void OnConfirm()
	{
		CSDUser user = DataManager.Instance.CurrentUser;
		user._firstName = _firstName.text;
		user._lastName = _lastName.text;
		user._nationality = _nationality.text;

		_gameIntro.BringIn();
	}
}
