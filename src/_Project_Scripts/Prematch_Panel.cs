/*
 * Does nothing: Start and Update have empty bodies.
 */
using UnityEngine;

public class Prematch_Panel : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
