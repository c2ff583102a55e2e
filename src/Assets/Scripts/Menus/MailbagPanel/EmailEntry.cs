/*
 * Shows one mail in the mailbag list. SetMail fills in the sender, header, date and avatar and
 * picks the read or unread icon. UpdateMail refreshes only the icon and the action marker for the
 * stored mail, and Pressed opens the mail display panel on that mail.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmailEntry : MonoBehaviour
{
    public Text _senderText;
    public Text _headerText;
    public Text _dateText;
    public Image _displayIcon;
    public GameObject _actionNeededIcon;
    public Avatar avatar;
    [SerializeField] Sprite _readIcon;
    [SerializeField] Sprite _unreadIcon;

    private Mail _mail;

    public void SetMail(Mail mail)
    {
        _mail = mail;
        _senderText.text = _mail._sender;
        _headerText.text = _mail.GetHeader();
        if(avatar != null)
        {
            avatar.SetFromSeed(_mail.GetAvatar());
        }
        _dateText.text = _mail._sendDate;
        // The action marker shows for any _requiresAction value above -2, so a value of -2 or less
        // means no action is shown.
        _actionNeededIcon.SetActive(mail._requiresAction > -2);

        if (_mail.IsUnread())
        {
            _displayIcon.sprite = _unreadIcon;
        }
        else
        {
            _displayIcon.sprite = _readIcon;
        }
    }

    public Mail GetMail()
    {
        return _mail;
    }

    public void UpdateMail()
    {
        if (_mail == null) return;

        if (_mail.IsUnread())
        {
            _displayIcon.sprite = _unreadIcon;
        }
        else
        {
            _displayIcon.sprite = _readIcon;
        }

        _actionNeededIcon.SetActive(_mail._requiresAction > -2);
    }

    public void Pressed()
    {
        MailDisplay_Panel mailDisplayPanel = PanelManager.Instance.GetMailDisplayPanel();
        MailManager.GetMail(false);

        mailDisplayPanel.SetMail(_mail);
        mailDisplayPanel.BringIn();
    }
}
