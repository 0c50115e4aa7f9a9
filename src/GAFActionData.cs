/*
 * Holds one timeline action for a GAF animation. Its kind is fixed at construction, and callers
 * fill its string parameters through the returned list.
 */
using System.Collections.Generic;

public class GAFActionData
{
    public enum ActionType
    {
        /// <summary>
        /// None is the default kind until the constructor assigns one. Stop is 0, and the later
        /// members count up to DispatchEvent at 4.
        /// </summary>
        None = -1,
        Stop = 0,
        Play,
        GotoAndStop,
        GotoAndPlay,
        DispatchEvent
    };

    private ActionType m_Type = ActionType.None;
    private List<string> m_Parameters = new List<string>();

    //----------------------------------------------------------------------------------------------
    public GAFActionData(ActionType _Type)
    {
        m_Type = _Type;
    }

    //----------------------------------------------------------------------------------------------
    public ActionType type
    {
        get { return m_Type; }
    }

    //----------------------------------------------------------------------------------------------
    public List<string> parameters
    {
        get { return m_Parameters; }
    }

    //----------------------------------------------------------------------------------------------
}
