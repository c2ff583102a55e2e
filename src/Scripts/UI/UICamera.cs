/*
 * Behaviour whose only method, Start, has an empty body.
 */
using UnityEngine;

public class UICamera : MonoBehaviour {	
	void Start () {
	
	}
}
