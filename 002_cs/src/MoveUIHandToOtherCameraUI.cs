/*
 * A tutorial node that points the tutorial hand at the scene object named by objName, as seen
 * through the Camera on the CameraUI object, shifted by offset. It reaches the hand through the
 * TutorialHandManager on HandTutoUI and fails when either of those is missing.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable()]
[CategorizeClass("Tuto")]
public class MoveUIHandToOtherCameraUI : BehaviorNode
{
	public string objName;
	public Vector3 offset;

    public MoveUIHandToOtherCameraUI()
    {

    }

	[XmlIgnore]
	public override Vector2 EditorSize
	{
		get { return new Vector2(260, 80); }
	}

    protected override NodeState UpdateInternal(float dt)
    {
        GameObject handGo = GameObject.Find("HandTutoUI");

        if (handGo == null)
        {
            return NodeState.Fail;
        }

        TutorialHandManager thm = handGo.GetComponent<TutorialHandManager>();

        if (thm == null)
        {
            return NodeState.Fail;
        }

        GameObject go = GameObject.Find(objName);

        // A missing target object is not a failure: the node succeeds without moving the hand.
        if (go == null)
        {
            return NodeState.Success;
        }

        GameObject cameraUI = GameObject.Find("CameraUI");
        Camera cam = cameraUI.GetComponent<Camera>();

        thm.PointScreenPosition(go, cam, offset);

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new MoveUIHandToOtherCameraUI() { objName = objName, offset = offset };
    }
}
