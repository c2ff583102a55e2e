/*
 * A Text that moves the words not fitting its rectangle into overflowBox, checking again in Update
 * when the text length or rect size changes.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TextOverflow : Text
{
  public Text overflowBox;
  private int stringSplit;
  private int lastLength;
  private bool sizeChanged;

  protected override void OnRectTransformDimensionsChange()
  {
    sizeChanged = true;
    base.OnRectTransformDimensionsChange();
  }

  void Update()
  {
    if (lastLength != text.Length || sizeChanged)
    {
      lastLength = text.Length;

      sizeChanged = false;

      Vector2 totalSize = rectTransform.rect.size;

      var settings = GetGenerationSettings(totalSize);
      cachedTextGenerator.Populate(text, settings);

      // Overflow is assumed only when the rect is narrower than the text's preferred width.
      if (totalSize.x / preferredWidth < 1)
      {
        stringSplit = cachedTextGenerator.characterCount;
      }
      else
      {
        stringSplit = 0;
      }

      if (stringSplit > 0)
      {
        if (stringSplit < text.Length && stringSplit > 0)
        {
          // Steps back from the split point to the nearest space so no word is cut; the overflow
          // keeps that space.
          for (int i = stringSplit; i >= 0; --i)
          {
            if (text[i] == ' ')
            {
              stringSplit = i;
              break;
            }
          }
          if (stringSplit > 0)
          {
            overflowBox.text = text.Substring(stringSplit, text.Length - stringSplit);
            text = text.Substring(0, stringSplit);
            // Records the shortened length so the next Update doesn't treat the truncation as a
            // new change.
            lastLength = text.Length;
          }
        }
        else
        {
          overflowBox.text = string.Empty;
        }
      }
      else
      {
        overflowBox.text = string.Empty;
      }
    }
  }
}
