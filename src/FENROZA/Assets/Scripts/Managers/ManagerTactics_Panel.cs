/*
 * Panel whose own setup runs only when BringIn is called with calledByManager set.
 */
using UnityEngine;

public class ManagerTactics_Panel : BasePanel 
{
    public override void BringIn(bool calledByManager)
    {
        base.BringIn(calledByManager);
        if (calledByManager)
        {
            InitialiseDisplay();
        }
    }

    private void InitialiseDisplay()
    {

    }
}
