/*
 * Fills one row of a player list with the player's name, position, contract expiry, rating and
 * age, and shows one of five kit graphics tinted in the given colours. PlayerId must be set before
 * SetData, because the rating image colour is looked up by that id. PlayerDetailsBasePanel must be
 * set before the details button is clicked. A click brings in the details panel and, once its
 * entrance completes, broadcasts the player id under a message name chosen by whether the row is
 * set up for first-team or youth players.
 */
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PlayerInfoBarItem : MonoBehaviour
{
    public BasePanel PlayerDetailsBasePanel { get; set; }

    public string PlayerId { get; set; }

    [SerializeField]
    private PlayerType Type;

    [SerializeField]
    private Text _textName;

    [SerializeField]
    private Text _textPositionLabel;

    [SerializeField]
    private Text _textPositionDescription;

    [SerializeField]
    private Image _imageIcon;

    [SerializeField]
    private Text _textWage;

    [SerializeField]
    private Text _textContractExpiry;

    [SerializeField]
    private Text _textRating;

    [SerializeField]
    private Text _textAge;

    [SerializeField]
    private Image _imgOverallRating;

    [SerializeField]
    private GameObject _kit1;

    [SerializeField]
    private GameObject _kit2;

    [SerializeField]
    private GameObject _kit3;

    [SerializeField]
    private GameObject _kit4;

    [SerializeField]
    private GameObject _kit5;

    public void SetData(string name, string positionLabel, string positionDescription, string iconPath, string wage, string contractExpiry, string rating, string age, int kitNumber, string primaryColour, string secondaryColour)
    {
        _textName.text = name;
        _textPositionLabel.text = positionLabel;
        _textPositionDescription.text = positionDescription;
        // Contract expiry and age are prefixed with localized labels from I2 ScriptLocalization,
        // joined by a single space.
        _textContractExpiry.text = ScriptLocalization.Contract_Exp + " " + contractExpiry;
        _textRating.text = rating;
        _textAge.text = ScriptLocalization.Aged + " " + age;
        // The rating image colour comes from StatsChangeManager, keyed by the stat name and this
        // row's PlayerId, so PlayerId needs to be assigned first.
        _imgOverallRating.color = StatsChangeManager.Instance.QueryStatChange("playeroverallrating", PlayerId);

        SetKitData(kitNumber, primaryColour, secondaryColour);
    }

    /// <summary>
    /// Activates the kit object matching kitNumber, from 1 to 5, and tints its children named
    /// Primary and Secondary from the hex colour strings. For example, kitNumber 3 activates and
    /// tints only _kit3, and a value such as 0 or 6 changes nothing.
    /// </summary>
    private void SetKitData(int kitNumber, string primaryColour, string secondaryColour)
    {
        if (kitNumber == 1)
        {
            _kit1.SetActive(true);
            // Only direct children are visited, and each child with a matching name must carry an
            // Image component.
            foreach (Transform child in _kit1.transform)
            {
                if (child.gameObject.name == "Primary")
                {
                    child.GetComponent<Image>().color = Utils.HexToColor(primaryColour);
                }
                else if (child.gameObject.name == "Secondary")
                {
                    child.GetComponent<Image>().color = Utils.HexToColor(secondaryColour);
                }
            }
        }
        else if (kitNumber == 2)
        {
            _kit2.SetActive(true);
            foreach (Transform child in _kit2.transform)
            {
                if (child.gameObject.name == "Primary")
                {
                    child.GetComponent<Image>().color = Utils.HexToColor(primaryColour);
                }
                else if (child.gameObject.name == "Secondary")
                {
                    child.GetComponent<Image>().color = Utils.HexToColor(secondaryColour);
                }
            }
        }
        else if (kitNumber == 3)
        {
            _kit3.SetActive(true);
            foreach (Transform child in _kit3.transform)
            {
                if (child.gameObject.name == "Primary")
                {
                    child.GetComponent<Image>().color = Utils.HexToColor(primaryColour);
                }
                else if (child.gameObject.name == "Secondary")
                {
                    child.GetComponent<Image>().color = Utils.HexToColor(secondaryColour);
                }
            }
        }
        else if (kitNumber == 4)
        {
            _kit4.SetActive(true);
            foreach (Transform child in _kit4.transform)
            {
                if (child.gameObject.name == "Primary")
                {
                    child.GetComponent<Image>().color = Utils.HexToColor(primaryColour);
                }
                else if (child.gameObject.name == "Secondary")
                {
                    child.GetComponent<Image>().color = Utils.HexToColor(secondaryColour);
                }
            }
        }
        else if (kitNumber == 5)
        {
            _kit5.SetActive(true);
            foreach (Transform child in _kit5.transform)
            {
                if (child.gameObject.name == "Primary")
                {
                    child.GetComponent<Image>().color = Utils.HexToColor(primaryColour);
                }
                else if (child.gameObject.name == "Secondary")
                {
                    child.GetComponent<Image>().color = Utils.HexToColor(secondaryColour);
                }
            }
        }
    }

    public void OnPlayerDetailsButtonClick()
    {
        Debugger.Print("Showing details for player id :" + PlayerId);

        PlayerDetailsBasePanel.BringIn();
        // The handler is attached after BringIn is called, so it runs only if the completion event
        // fires after BringIn returns.
        PlayerDetailsBasePanel.BringInComplete += () =>
        {
            // Type is set in the Inspector and decides which message listeners receive the player
            // id.
            if (Type == PlayerType.FirstTeam)
            {
                Messenger.Broadcast("PopulatePlayerDetailsFields", PlayerId);
            }
            else if (Type == PlayerType.Youth)
            {
                Messenger.Broadcast("PopulateYouthPlayerDetailsFields", PlayerId);
            }
        };
    }

    /// <summary>
    /// Serialized on each row to choose between the first-team and youth detail messages.
    /// </summary>
    private enum PlayerType
    {
        FirstTeam,
        Youth,
    }
}
