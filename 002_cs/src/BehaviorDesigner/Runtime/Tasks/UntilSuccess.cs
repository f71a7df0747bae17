using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// This mirrors UntilFailure: the child reruns while it fails, and the loop stops on its first
	/// success.
	/// </summary>
	[TaskDescription("The until success task will keep executing its child task until the child task returns success.")]
	[TaskIcon("{SkinColor}UntilSuccessIcon.png")]
	[HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=42")]
    public class UntilSuccess : Decorator
    {
        private TaskStatus executionStatus = TaskStatus.Inactive;

        // Keep running the child as long as it has not succeeded
        public override bool CanExecute()
        {
            // Inactive lets the first pass run, and after that only a Failure keeps the loop
            // going.
            return executionStatus == TaskStatus.Failure || executionStatus == TaskStatus.Inactive;
        }

        // Save the status of the child
        public override void OnChildExecuted(TaskStatus childStatus)
        {
            executionStatus = childStatus;
        }

        // Reset the status at the beginning of the next execution
        public override void OnEnd()
        {
            // This clears the final Success, or the decorator would refuse to run on its next
            // activation.
            executionStatus = TaskStatus.Inactive;
        }
    }

}
