using UnityEngine;

// The row prefab type U23ManagerPanel declares; the panel lists its players with ProspectListEntry.
public class PlayerInfoEntry : MonoBehaviour
{
}
