/*
 * Sets the Image on the same GameObject to a logo when the object wakes, taking it from
 * AvatarManager when one exists and otherwise from the inspector sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoUtility : MonoBehaviour
{
	[Tooltip("Only set up when the Avatar manager has not been loaded, otherwise leave blank.")]
	public Sprite standardLogo;
	[Tooltip("Only set up when the Avatar manager has not been loaded, otherwise leave blank.")]
	public Sprite windowsProLogo;

	void Awake()
    {
		Image logoImage = GetComponent<Image>();

		if(logoImage != null)
		{
			if(AvatarManager.Instance != null)
			{
				logoImage.sprite = AvatarManager.Instance.GetLogo();
			}
			else
			{
				if(standardLogo != null)
				{
					if(windowsProLogo != null)
					{
						// Without AvatarManager, windowsProLogo is applied only when both
						// inspector sprites are set; otherwise the Image keeps its current sprite.
						logoImage.sprite = windowsProLogo;
					}
				}
			}
		}
    }
}
