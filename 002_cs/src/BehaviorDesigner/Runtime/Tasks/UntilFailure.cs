using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// The child reruns while it keeps succeeding, and the loop stops on its first failure.
	/// </summary>
	[TaskDescription("The until failure task will keep executing its child task until the child task returns failure.")]
	[TaskIcon("{SkinColor}UntilFailureIcon.png")]
	[HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=41")]
    public class UntilFailure : Decorator
    {
        private TaskStatus executionStatus = TaskStatus.Inactive;

        // Keep running the child as long as it has not failed
        public override bool CanExecute()
        {
            // Inactive is let through so that the child runs at least once on each entry.
            return executionStatus == TaskStatus.Success || executionStatus == TaskStatus.Inactive;
        }

        // Save the status of the child
        public override void OnChildExecuted(TaskStatus childStatus)
        {
            executionStatus = childStatus;
        }

        // Reset the status at the beginning of the next execution
        public override void OnEnd()
        {
            // Without this reset, the next run would start from the last Failure and never enter
            // the child.
            executionStatus = TaskStatus.Inactive;
        }
    }

}
