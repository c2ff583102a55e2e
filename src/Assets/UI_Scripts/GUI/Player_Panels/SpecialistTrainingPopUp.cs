// Specialist training: retrains a senior player for one of the positions he could best play.
public class SpecialistTrainingPopUp : PlayerRetraining_Popup
{
    public void SetPlayer(Player player)
    {
        GetPotentialPositions(player);
    }
}
