/*
 * Base class for the match display panels. SetEngine stores the engine and caches team 0 as home
 * and team 1 as away for subclasses. The change, bring-in and dismiss hooks do nothing unless a
 * subclass overrides them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchDisplayPanel : MonoBehaviour
{
    protected MatchEngine engine;
    protected MatchSquad homeTeam;
    protected MatchSquad awayTeam;

    public virtual void SetEngine(MatchEngine matchEngine)
    {
        engine = matchEngine;
        homeTeam = engine.GetTeam(0);
        awayTeam = engine.GetTeam(1);
    }

    public virtual MatchEngine GetEngine()
    {
        return engine;
    }

    public virtual void ChangesMade()
    {

    }

    public virtual void PanelBringIn()
    {

    }

    public virtual void PanelDismiss()
    {

    }


}
