/*
 * Unity component whose Start and Update bodies are both empty.
 */
using UnityEngine.UI;
using UnityEngine;

public class FitnessDisplay : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	
	void Update ()
	{
		
	}
}
