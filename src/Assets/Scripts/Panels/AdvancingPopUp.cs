// The pop-up PanelManager shows while the game advances days.
public class AdvancingPopUp : BasePanel
{
}
