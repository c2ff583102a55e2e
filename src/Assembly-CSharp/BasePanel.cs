/*
 * Base behaviour for a UI panel owned by a PanelGroup. Calls to BringIn or Dismiss without
 * calledByManager are forwarded to the parent group, while the calledByManager path plays the
 * TransitionManager animation, locking UIManager input until the completion callback unlocks it
 * and raises BringInComplete or DismissComplete. SetParentGroup has to run before any of this,
 * since it sets the group, the index and the starting visibility. Update turns Escape into a
 * dismiss or a step back, and BringIn recolours the title bar from the player's club.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(TransitionManager))]
[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(CanvasGroup))]

public class BasePanel : MonoBehaviour
{
    protected static int PanelsQueued;
    /// <summary>
    /// Set true as soon as a bring-in starts, but cleared only once the dismiss transition has
    /// completed.
    /// </summary>
    protected bool m_bActive;
    protected TransitionManager m_transitionManager;
    protected int m_queueID;
    protected PanelGroup m_parentGroup;
    protected int m_panelIndex;
    /// <summary>
    /// When true, the GameObject and its Canvas are both switched off whenever the panel is
    /// inactive.
    /// </summary>
    public bool m_hideInactive = true;
    public bool m_allowBackOnEsc = true;
    public bool m_startActive;
    public Action BringInComplete;
    public Action DismissComplete;

    public Image primaryColTitleBarImage;
    public Text[] secondaryColText;

    [HideInInspector] public Canvas m_canvas;

    public virtual void Awake()
    {
        m_transitionManager = GetComponent<TransitionManager>();
        m_canvas = GetComponent<Canvas>();
    }

    public virtual PanelGroup GetParentGroup()
    {
        if (m_parentGroup != null)
            return m_parentGroup;
        Debug.LogError(gameObject.name + " has not been assigned to a panel group");
        return null;
    }

    public virtual int GetGroupIndex()
    {
        return m_panelIndex;
    }

    /// <summary>
    /// Only the first start-active panel claims the group's m_activePanelIndex. If the index is
    /// already 0 or more, this panel logs a warning and returns with its visibility untouched.
    /// </summary>
    public virtual void SetParentGroup(PanelGroup parent, int index)
    {
        m_parentGroup = parent;
        m_panelIndex = index;

        if (m_startActive)
        {
            if (m_parentGroup.m_activePanelIndex >= 0)
            {
                Debug.LogWarning("Multiple panels in same group set to start active, Group ID: " +
                                 m_parentGroup.m_groupID);
                return;
            }

            m_parentGroup.m_activePanelIndex = index;
            m_bActive = true;
            if(m_hideInactive)
            {
                // m_canvas is still null if Awake has not run yet, so it is fetched here before
                // use.
                if ( m_canvas == null) {
                    m_canvas = GetComponent<Canvas>();
                }
                m_canvas.enabled = true;
                gameObject.SetActive(true);
            }

        }
        else if(m_hideInactive)
        {
            if (m_canvas == null) {
                m_canvas = GetComponent<Canvas>();
            }
            gameObject.SetActive(false);
            m_canvas.enabled = false;
        }
    }

    /// <summary>
    /// Unlike Toggle, which only warns, this throws when no parent group is assigned.
    /// </summary>
    public void BringIn()
    {

        ColourTitleBar();
        if (m_parentGroup != null) {
            m_parentGroup.ShowPanel(this, true);
        } else {
            throw new Exception("Panel has no parent group on " + gameObject.name);
        }

        Debugger.Print("BringIn : " + gameObject.name);
    }

    /// <summary>
    /// With calledByManager false the request just goes to the group. Otherwise any running
    /// transition is forced to finish first, so the new one starts from a settled state.
    /// </summary>
    public virtual void BringIn(bool calledByManager)
    {
        if (!calledByManager)
        {
            m_parentGroup.ShowPanel(this, true);
            return;
        }

        if (IsTransitioning())
            m_transitionManager.ForceEndTransitions();


        // The panel is made visible before the transition plays, so the bring-in animation can be
        // seen.
        if (m_hideInactive)
        {
            gameObject.SetActive(true);
            m_canvas.enabled = true;
        }
        m_bActive = true;

        UIManager.Instance.LockInput();
        m_transitionManager.PlayTransition(TransitionPlacement.BringIn, BringInCompleteEvent);
    }

    public virtual void BringInCompleteEvent()
    {
        UIManager.Instance.UnlockInput();
        if (BringInComplete != null)
        {
            BringInComplete();
        }
    }

    /// <summary>
    /// Escape is ignored while transitioning. In a pop-up group it dismisses this panel. Elsewhere
    /// it goes back only when no pop-up is active, so an open pop-up takes the key first.
    /// </summary>
    public virtual void Update()
    {
        if (!m_allowBackOnEsc || m_parentGroup == null || IsTransitioning())
            return;

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (PanelManager.Instance.IsPopUpGroup(m_parentGroup.m_groupID))
            {
                Debug.Log("Dismiss");
                Dismiss();
            }
            else if(PanelManager.Instance.IsPopUpActive() == false)
            {
                Debug.Log("Go Back");
                GoToLastPanel();
            }
        }
    }

    /// <summary>
    /// Mirrors BringIn(bool). Here the panel stays enabled during the transition and is hidden only
    /// in DismissCompleteEvent.
    /// </summary>
    public virtual void Dismiss(bool calledByManager)
    {
        if (!calledByManager)
        {
            m_parentGroup.HidePanel(this, true);
            return;
        }

        if (IsTransitioning())
        {
            Debug.Log("Panel already transitioning");
            m_transitionManager.ForceEndTransitions();
        }

        UIManager.Instance.LockInput();
        m_transitionManager.PlayTransition(TransitionPlacement.Dismiss, DismissCompleteEvent);
    }

    /// <summary>
    /// DismissComplete handlers run while m_bActive is still true and before the panel is hidden.
    /// </summary>
    public virtual void DismissCompleteEvent()
    {
        UIManager.Instance.UnlockInput();
        if (DismissComplete != null)
        {
            DismissComplete();
        }

        m_bActive = false;

        if (m_hideInactive)
        {
            gameObject.SetActive(false);
            m_canvas.enabled = false;
        }
    }

    /// <summary>
    /// Routes through the group via Dismiss(false), the same as the non-manager path.
    /// </summary>
    public virtual void Dismiss()
    {
        Debugger.Print("Dismiss : " + gameObject.name);
        Dismiss(false);
    }

    public void Toggle()
    {
        if (m_parentGroup != null) {
            m_parentGroup.TogglePanel(this);
        } else {
            Debug.LogWarning("Panel has no parent group " + name);
        }
    }

    public bool IsTransitioning()
    {

        if (m_transitionManager == null) {
            // This is necessary because there can be a race-condition where Awake has not been called, or is still executing when IsTransitioning is first called.
            m_transitionManager = GetComponent<TransitionManager>();
        }

        return m_transitionManager.IsTransitioning();
    }

    public bool IsActive()
    {
        return m_bActive;
    }

    public void GoToLastPanel()
    {
        if (m_parentGroup != null)
        {
            m_parentGroup.PreviousPanel();
        }
    }

    /// <summary>
    /// Image gets the club's Color1 and each text gets Color2. Null entries, a missing
    /// GameController or a missing club leave colours unchanged, and a colour is written only when
    /// it differs.
    /// </summary>
    private void ColourTitleBar() {
        if (GameController.Instance == null) {
            return;
        }

        Club club = GameController.Instance.GetMyClub();
        if (club != null) {
            if (primaryColTitleBarImage != null && primaryColTitleBarImage.color != Utils.HexToColor(club.Color1, false)) {
                primaryColTitleBarImage.color = Utils.HexToColor(club.Color1, false);
            }
            if (secondaryColText != null) {
                for (int i = 0; i < secondaryColText.Length; i++) {
                    if (secondaryColText[i] != null && secondaryColText[i].color != Utils.HexToColor(club.Color2, false)) {
                        secondaryColText[i].color = Utils.HexToColor(club.Color2, false);
                    }
                }
            }

        }
        
        
    }
}
