namespace LockStep
{
    /// <summary>
    /// A logic object whose state goes into the lockstep state hash; peers compare the hashes to
    /// find a desync.
    /// </summary>
    public interface IStateHash
    {
        int GetStateHash();
    }
}
