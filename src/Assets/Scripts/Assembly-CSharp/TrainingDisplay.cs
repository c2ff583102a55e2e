/*
 * Declares Start and Update hooks with empty bodies, so attaching it adds no per-frame work.
 */
using UnityEngine.UI;
using UnityEngine;

public class TrainingDisplay : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	
	void Update ()
	{
		
	}
}
