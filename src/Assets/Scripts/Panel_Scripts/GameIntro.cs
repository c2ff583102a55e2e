/*
 * Starts the interview panel's game introduction whenever the panel manager brings this panel in.
 */
using UnityEngine;

public class GameIntro : BasePanel {
    public InterviewPanel interviewPanel;

    public override void BringIn(bool calledByManager) {
        base.BringIn(calledByManager);
        if (calledByManager) {           
            interviewPanel.StartGameIntroduction();
        }
    }
}
