/*
 * Lets the player pick an agent by showing each agent's avatar, name, cost and reputation boost,
 * with the button of the current agent disabled. Choosing an agent goes through
 * StoreManager.HireAgent. On success, listeners on AgentChangedEvent are notified and the pop-up
 * closes; otherwise the buy-coins panel opens.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System;

public class HireAgentPopUp : BasePanel {

    public Avatar[] avatars;
    public Text[] names;
    public Text[] cost;
    public Text[] repBoost;
    public Button[] agentBtns;

    public static Action AgentChangedEvent;

    public override void BringIn(bool calledByManager) {
        base.BringIn(calledByManager);
        if (calledByManager) {
            for (int i = 0; i < avatars.Length; i++) {
                avatars[i].SetFromSeed(Utils.GetAgentAvatar(i));
            }
            for (int i = 0; i < names.Length; i++) {
                names[i].text = Utils.GetAgentName(i);
            }
            for (int i = 0; i < cost.Length; i++) {
                cost[i].text = Utils.StringFormat("{0:n0}", Utils.GetAgentCost(i));
            }
            for (int i = 0; i < repBoost.Length; i++) {
                repBoost[i].text = ScriptLocalization.RepBoost + " +" + Utils.GetAgentRepBoost(i);
            }
            // Button indexes match agent ids, so only the current agent's button is made
            // non-interactive.
            int agent = DataManager.Instance.CurrentUser.GetAgent();
            for (int i = 0; i < agentBtns.Length; i++) {
                if (agent == i) {
                    agentBtns[i].interactable = false;
                }
                else {
                    agentBtns[i].interactable = true;
                }
            }
        }
    }

    public void OnAgentSelected(int agent) {
        // A false result opens the buy-coins panel and leaves this pop-up open.
        if (StoreManager.HireAgent(agent)) {
            if (AgentChangedEvent != null) {
                AgentChangedEvent();
            }
            Dismiss();
        }
        else {
            PanelManager.Instance.ShowBuyCoinsPanel(true);
        }
    }
}
