/*
 * Shows substitution player names on a banner and hides it two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PitchDisplay_Sub : MonoBehaviour
{
    public Text _onText, _offText;
    bool showNeeded;

    public void ShowSubDisplay(Player on, Player off)
    {
        gameObject.SetActive(true);
        _onText.text = on.PlayerName;
        _offText.text = off.PlayerName;

        // With an inactive parent the object stays inactive and a coroutine can't start, so the
        // flag defers it to Update, which runs only once active in hierarchy.
        if(gameObject.activeInHierarchy)
        {
            StartCoroutine(HideDelay());
        }
        else
        {
            showNeeded = true;
        }

        
    }

    private void Update()
    {
        if(showNeeded)
        {
            StartCoroutine(HideDelay());
            showNeeded = false;
        }
    }


    IEnumerator HideDelay()
    {
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
}
