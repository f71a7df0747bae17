/*
 * Switches cinematic mode on or off in a single tick. Turning it on moves the classic gameplay
 * state to FightPrepare, and turning it off moves it to Playing. Both cases also set the UI flag
 * that lets the classic camera move during cinematics.
 */
using System.Xml.Serialization;

[System.Serializable]
[CategorizeClass("Macro")]
public class ActiveCinematicModeAction : BehaviorNode
{
  public bool Active;
  public bool ClassicCameraMovement;

    public ActiveCinematicModeAction()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        if (Active)
        {
            ClassicGameplay.Instance.State = ClassicGameplay.GameState.FightPrepare;
            UI.Instance.ClassicCamMoveInCinematic = true;
        }
        else
        {
            ClassicGameplay.Instance.State = ClassicGameplay.GameState.Playing;
            UI.Instance.ClassicCamMoveInCinematic = false;
        }

        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        ActiveCinematicModeAction action = new ActiveCinematicModeAction();
        // Copies carry both public fields.
        action.Active = Active;
        action.ClassicCameraMovement = ClassicCameraMovement;
        return action;
    }
}
