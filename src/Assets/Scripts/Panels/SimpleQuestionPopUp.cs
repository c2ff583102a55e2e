using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

// Asks the user a yes/no question and acts on the answer.
public class SimpleQuestionPopUp : BasePanel
{
    public enum SimpleQuestions
    {
        RestartGame
    }

    [SerializeField]
    private Text _questionText;

    private SimpleQuestions _question;

    public void SetQuestion(SimpleQuestions question)
    {
        _question = question;
        _questionText.text = LocalizationManager.GetTranslation(question + "Question");
    }

    public void OnYes()
    {
        Dismiss();

        switch (_question)
        {
            case SimpleQuestions.RestartGame:
                // wipe the save and load the game afresh, as starting a new game from the load panel does
                DataManager.Restart(true);
                DataManager.Instance.PostLogin(true, DataManager.Instance.GetSaveVersion(-1));
                break;
        }
    }

    public void OnNo()
    {
        Dismiss();
    }
}
