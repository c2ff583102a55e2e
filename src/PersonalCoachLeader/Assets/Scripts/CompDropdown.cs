/*
 * Component with empty Start and Update that sets up no state.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class CompDropdown : MonoBehaviour 
{
    void Start()
    {
    }

	void Update () {
	}

}
