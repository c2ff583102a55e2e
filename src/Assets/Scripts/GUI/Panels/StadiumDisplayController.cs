/*
 * Keeps a single instantiated stadium prefab under a UI parent that matches a club's stadium tier,
 * replacing it when the tier changes and otherwise only passing on a seating level. UpdateStadium
 * reads both tiers from a Club and can create the first instance. SetStadium only swaps an
 * instance that already exists, so it needs UpdateStadium to have run first. Both methods share
 * _activeStadium.
 */
using UnityEngine;
using UnityEngine.UI;

public class StadiumDisplayController : MonoBehaviour
{
	public StadiumView[] stadiumPrefabs;

	public RectTransform _stadiumParent;

	[SerializeField]
	private StadiumView _activeStadium = null;
    public Vector2 _stretchMin = Vector2.zero;
    public Vector2 _stretchMax = Vector2.zero;

    public void SetStadium(int tier, int seating)
	{
		if (_activeStadium != null)
		{
			//if in preview then only change seating
			if (_activeStadium.GetTier() != tier)
			{
				Destroy(_activeStadium.gameObject);

				// Prefabs are indexed from tier-1, so tier 1 uses element 0 and tier must be
				// between 1 and the array length.
				_activeStadium = Instantiate(stadiumPrefabs[tier-1]);
				_activeStadium.transform.SetParent(_stadiumParent);
				// UI children draw in sibling order, so moving to first places the stadium behind
				// the parent's other children.
				_activeStadium.transform.SetAsFirstSibling();
				_activeStadium.transform.localPosition = Vector3.zero;
				_activeStadium.transform.localScale = Vector3.one;
                // Offsets are set after parenting, so the stretched rect fills the parent inset by
                // these two vectors.
                RectTransform storedTransform = _activeStadium.GetComponent<RectTransform>();
                storedTransform.offsetMin = _stretchMin;
                storedTransform.offsetMax = _stretchMax;
			}

            _activeStadium.SetSeatingLevel(seating);
		}
	}

	public void UpdateStadium(Club club)
	{
		if (club != null) {
			int tier = club.GetStadiumTier ();
			// Tiers above 6 reuse the sixth prefab: tier 7 becomes 6, which is index 5.
			if (tier > 6)
				tier = 6;
			int seating = club.GetSeatingTier ();

			//set correct stadium tier

			if (_activeStadium != null) {
				if (_activeStadium.GetTier () != tier) {
					//update initial stadium for correct tier
					Destroy (_activeStadium.gameObject);
				} else {
					//set correct capacity tier
					_activeStadium.SetSeatingLevel (seating);
					// Same tier, so the existing instance is kept and only its seating changes.
					return;
				}
			}

			_activeStadium = Instantiate (stadiumPrefabs [tier-1]);
			_activeStadium.transform.SetParent (_stadiumParent);
			_activeStadium.transform.SetAsFirstSibling ();
			_activeStadium.transform.localPosition = Vector3.zero;
			_activeStadium.transform.localScale = Vector3.one;
            RectTransform storedTransform = _activeStadium.GetComponent<RectTransform>();
            storedTransform.offsetMin = _stretchMin;
            storedTransform.offsetMax = _stretchMax;
            //set correct capacity tier
            _activeStadium.SetSeatingLevel (seating);
		}
	}

	/// <summary>
	/// Has no effect until a stadium has been instantiated.
	/// </summary>
	public void OverrideSeatingLevel(int tier)
	{
		if (_activeStadium != null)
			_activeStadium.SetSeatingLevel (tier);
	}
}
