namespace Framework
{
    /// <summary>
    /// A service the kernel initializes in order after binding all services, and uninitializes in
    /// reverse order at shutdown.
    /// </summary>
    public interface IInitializeable
    {
        void Initialize();
        void UnInitialize();
    }

    /// <summary>
    /// A service the kernel updates once per frame.
    /// </summary>
    public interface IUpdateable
    {
        void Update();
    }

    public interface ILateUpdateable
    {
        void LateUpdate();
    }

    public interface IFixedUpdateable
    {
        void FixedUpdate();
    }
}
