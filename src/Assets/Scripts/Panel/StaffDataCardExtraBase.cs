using UnityEngine;

using UnityEngine.UI;


public class StaffDataCardExtraBase : MonoBehaviour {

    protected StaffType staffType;

	// Can use from StaffDataCard, and from MyStaffDataCard
    // Both use same script with different parent object
    protected void UpdateCardData(){
        MyStaffDataCard myCard = GetComponent<MyStaffDataCard>();
        // MyStaffDataCard takes priority; otherwise a StaffDataCard is required on this same
        // GameObject.
        if(myCard != null){
            staffType = myCard.GetStaffType();
        } else {
            StaffDataCard sCard = GetComponent<StaffDataCard>();
            staffType = sCard.GetStaffType();
        }
    }
}
