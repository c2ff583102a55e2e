using UnityEngine;

// The root of the "User Creation" scene, where a new user is made; the interview panel keeps a reference to it.
public class UserCreation : MonoBehaviour
{
}
