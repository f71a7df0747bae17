/*
 * Behavior-tree condition that draws a value from the LockStep LSRandom generator and succeeds
 * when that value is below successProbability. Seeding is optional and happens only once, on
 * awake. Later updates keep drawing from the generator without reseeding. OnReset puts all three
 * fields back to their initial values.
 */
using LockStep;


namespace BehaviorDesigner.Runtime.Tasks.TW
{
    [TaskDescription("The random probability task will return success when the random probability is above the succeed probability. " +
                     "It will otherwise return failure.")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=33")]
    public class RandomProbability_F : Conditional
    {
        [Tooltip("The chance that the task will return success")]
        public float successProbability = 0.5f;
        [Tooltip("Seed the random number generator to make things easier to debug")]
        public int seed = 0;
        [Tooltip("Do we want to use the seed?")]
        public bool useSeed = false;

        public override void OnAwake()
        {
            // Seeding only in OnAwake means a task that is reused does not restart its sequence on
            // each update.
            if (useSeed) LSRandom.SetSeed(seed);
        }

        // Return success when the random value is below the successProbability
        public override TaskStatus OnUpdate()
        {
            float v = LSRandom.Frand();
            // With successProbability 0.5, a draw of 0.3 gives Success and a draw of 0.7 gives
            // Failure.
            if ((v < successProbability))
            {
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }

        public override void OnReset()
        {
            // These values match the field initializers above.
            successProbability = 0.5f;
            seed = 0;
            useSeed = false;
        }
    }
}
