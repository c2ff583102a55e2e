// The data card of one of the user's own staff. The StaffDataCard and StaffDataCard extras on the same
// object read the role to show through GetStaffType when the card is enabled.
public class MyStaffDataCard : BasePanel
{
    private StaffType _staffType;

    public void SetStaff(Staff staff)
    {
        _staffType = staff.Position;
    }

    public StaffType GetStaffType()
    {
        return _staffType;
    }
}
