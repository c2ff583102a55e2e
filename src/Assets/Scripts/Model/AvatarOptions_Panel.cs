/*
 * Base class for one tab of the avatar-creation panel. The tab keeps a link to its
 * CreateAvatar_Panel parent, which must be set through SetParent before the toggle is used.
 * UpdateColor and UpdateAppearance are empty hooks for subclasses. TogglePressed mirrors the tab
 * toggle's state onto the panel and its optional content object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarOptions_Panel : BasePanel
{
    protected CreateAvatar_Panel _creationPanel;
    public Toggle _panelTab;
    public GameObject panelContent;

    public void SetParent(CreateAvatar_Panel parent)
    {
        _creationPanel = parent;
    }

    public CreateAvatar_Panel GetParent()
    {
        return _creationPanel;
    }

    public virtual void UpdateColor(Color skinColor, Color hairColor)
    {

    }

    public virtual void UpdateAppearance(Avatar avatar)
    {

    }
        
    public void TogglePressed()
    {
        // When the toggle turns on, the panel comes in and the parent marks this tab active. When
        // it turns off, only the content is hidden. The panel itself is not sent out here.
        if (_panelTab.isOn == true)
        {
            BringIn();
            _creationPanel.SetActiveTab(_panelTab.gameObject);
            if (panelContent != null)
            {
                panelContent.SetActive(true);
            }
           
        }
        else
        {
            if(panelContent != null)
            {
                panelContent.SetActive(false);
            }          
        }
    }
}
