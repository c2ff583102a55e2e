using UnityEngine;
using UnityEngine.UI;

//use this to display at various tiers of upgrade
public class StadiumView : MonoBehaviour
{
	[SerializeField]
	private int _stadiumTier;

	public GameObject[] _seatingTiers;

	private int _seatingLevel;

	public int GetTier()
	{
		return _stadiumTier;
	}

	public void SetSeatingLevel(int display)
	{
		_seatingLevel = Mathf.Clamp (display - 1, -1, _seatingTiers.Length - 1);
        //set seating level due to indexing (seating 0 = first level
        if (_seatingLevel > -1)
        {
            //do not enable current enabled tier
            for (int i = 0; i < _seatingTiers.Length; i++)
            {
                if (i == _seatingLevel)
                {
                    if (!_seatingTiers[i].gameObject.activeSelf)
                    {
                        _seatingTiers[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (_seatingTiers[i].gameObject.activeSelf)
                    {
                        _seatingTiers[i].gameObject.SetActive(false);
                    }
                }
            }
        }
	}
}
