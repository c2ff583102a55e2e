/*
 * Paints two groups of UI images, the first color onto every primary image and the second onto
 * every secondary one.
 */
using UnityEngine;
using UnityEngine.UI;

public class KitColorer : MonoBehaviour
{
    public Image[] _primaryImages;
    public Image[] _secondaryImages;

	/// <summary>
	/// An empty array simply leaves that group unchanged.
	/// </summary>
	public void SetColors(Color color1, Color color2)
	{
		for (int i = 0; i < _primaryImages.Length; i++)
		{
            _primaryImages[i].color = color1;
        }	

		for (int i = 0; i < _secondaryImages.Length; i++)
		{
            _secondaryImages[i].color = color2;
        }		
	}
}
