/*
 * Reparents this object under whichever of the two reference rects is narrower, then stretches
 * myRect across that parent's width. It runs at Start, in edit mode too, and UpdateConstraints can
 * be called again later.
 */
using UnityEngine;

using UnityEngine.UI;

[ExecuteInEditMode]
public class WidthConstraint : MonoBehaviour {
    public RectTransform myRect;
    public RectTransform defaultWidth;
    public RectTransform maxWidth;

	void Start () {
        UpdateConstraints();
	}

    public void UpdateConstraints()
    {
        Debug.Log("Default width = " + defaultWidth.rect.width);
        Debug.Log("Max width = " + maxWidth.rect.width);
        // Example: a default width of 300 and a max width of 250 picks maxWidth. Equal widths keep
        // defaultWidth.
        if (defaultWidth.rect.width > maxWidth.rect.width)
        {
            this.transform.SetParent(maxWidth.transform);
        }
        else
        {
            this.transform.SetParent(defaultWidth.transform);
        }

        // Make consistent with parent
        myRect.anchorMin = new Vector2(0 /* 0 for full width */, myRect.anchorMin.y);
        myRect.anchorMax = new Vector2(1 /* 1 for full width */, myRect.anchorMax.y);
        myRect.offsetMin = Vector2.zero;
        // A right offset of 1 puts the right edge one unit beyond the parent's.
        myRect.offsetMax = new Vector2(1, myRect.offsetMax.y);
    }
}
