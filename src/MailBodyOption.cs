using UnityEngine;
using UnityEngine.UI;

// One of the swappable mail body layouts of MailDisplay_Panel; each shows itself in its ShowMail.
public class MailBodyOption : MonoBehaviour
{
	[SerializeField]
	protected Text _bodyText;

	protected void ShowBody(string body)
	{
		gameObject.SetActive(true);
		_bodyText.text = body;
	}
}
