using UnityEngine;
using LockStep;

/// <summary>
/// Battle input: a tap on the ground moves the player's squad there (CanMove), a drag draws a line
/// the squad spreads along (CanDrawLines). Orders go out as lockstep commands.
/// </summary>
internal class InputsGameplay
{
    public bool CanMove;
    public bool CanDrawLines;
    public bool CanDivide;

    private bool m_drawing;

    public void Initialize()
    {
        m_drawing = false;
        UI.Instance.ResetLine();
    }

    public void Update()
    {
        InputsManager.InputScreen input = InputsManager.Instance.InputScreen0;

        if (input.OnDown)
        {
            // A press that starts on a UI widget is the widget's.
            m_drawing = !MenusManager.Instance.HoverUIObject;
            UI.Instance.ResetLine();
        }

        if (!m_drawing)
            return;

        Vector3 world = UI.Instance.ComputeWorldPos(input.Position);
        if (input.IsDown)
        {
            if (CanDrawLines)
                UI.Instance.AddPointToLine(world);
        }
        else if (input.OnUp)
        {
            m_drawing = false;
            LineNormal line = UI.Instance.CurrentLine;
            if (CanDrawLines && line.PointCount > 1 && line.Length > UI.LineDistanceMin)
                LockStepManager.Instance.SendCommand(CorePlayManager.Instance.CmdHelper.CreateCmdMoveSquadByLine(line));
            else if (CanMove)
                SimulateClic(world);
            UI.Instance.ResetLine();
            UI.Instance.HideLine();
        }
    }

    /// <summary>
    /// A tap on the ground at this world position.
    /// </summary>
    public void SimulateClic(Vector3 position)
    {
        LockStepManager.Instance.SendCommand(CorePlayManager.Instance.CmdHelper.CreateCmdMoveSquadByPosition(position));
    }
}
