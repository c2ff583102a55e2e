// Asks before a new game is started over the existing save.
public class StartNewGameWarning : BasePanel
{
    public void OnConfirm()
    {
        Dismiss();
        DataManager.Instance.loadSaveGamePanel.OnStartNewGameWithoutWarning();
    }
}
