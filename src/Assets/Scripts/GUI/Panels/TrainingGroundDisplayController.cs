using UnityEngine;
using UnityEngine.UI;

//use this to display at various tiers of upgrade
//can work for both training ground and youth pitch.
public class TrainingGroundDisplay : MonoBehaviour
{
	[SerializeField]
	private int _level;

    public int GetLevel()
    {
        return _level;
    }
}

public class TrainingGroundDisplayController : MonoBehaviour
{
	[SerializeField]
	private TrainingGroundDisplay[] _prefabs = new TrainingGroundDisplay[11];

	public RectTransform _displayParent;

	[SerializeField]
	private TrainingGroundDisplay _activeDisplay = null;
    public Vector2 _stretchMin = Vector2.zero;
    public Vector2 _stretchMax = Vector2.zero;

    //check validity of training and academy levels
	public void UpdateDisplay(int training, int academy)
	{
		if (training - academy > 1 || academy > training)
		{
			Debug.LogError("Academy and Training levels are not within a valid range");
			academy = training;
		}
		//academy/training prefabs located at first and third levels. determine display from here
		int displayLevel = (training + academy) - 2;

		if (_activeDisplay != null)
		{
			if (_activeDisplay.GetLevel() != displayLevel)
			{
				//update display for correct level
                Destroy(_activeDisplay.gameObject);

				_activeDisplay = Instantiate(_prefabs[displayLevel]);
				_activeDisplay.transform.SetParent(_displayParent);
				_activeDisplay.transform.SetAsFirstSibling();
                RectTransform storedTransform = _activeDisplay.GetComponent<RectTransform>();
                storedTransform.offsetMin = _stretchMin;
                storedTransform.offsetMax = _stretchMax;
            }
		}
		else
		{
            _activeDisplay = Instantiate(_prefabs[displayLevel]);
            _activeDisplay.transform.SetParent (_displayParent);
			_activeDisplay.transform.SetAsFirstSibling ();
            RectTransform storedTransform = _activeDisplay.GetComponent<RectTransform>();
            storedTransform.offsetMin = _stretchMin;
            storedTransform.offsetMax = _stretchMax;
        }
	}
}
