/*
 * When enabled, sets this object's Avatar from the avatar seed of the player's club staff member
 * of type _staffType, but only when that club and that member both exist.
 */
using UnityEngine;

[RequireComponent(typeof(Avatar))]
public class StaffAvatar : MonoBehaviour {
    public StaffType _staffType;

    void OnEnable() {
        if (GameController.Instance.GetMyClub() != null && GameController.Instance.GetMyClub()._staffController.GetStaffMember(_staffType) != null)
            gameObject.GetComponent<Avatar>().SetFromSeed(GameController.Instance.GetMyClub()._staffController.GetStaffMember(_staffType)._avatarID);
    }
}
