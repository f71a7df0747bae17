using System;
using System.Threading;

/// <summary>
/// A background thread running Main until Main returns; Main polls IsTerminateFlagSet to learn when
/// to stop. An exception ends the thread and is logged, as a player does with worker threads.
/// </summary>
public abstract class BasicThread
{
    private Thread m_thread;
    private volatile bool m_bTerminate;

    public void Run()
    {
        m_bTerminate = false;
        m_thread = new Thread(ThreadMain);
        m_thread.IsBackground = true;
        m_thread.Start();
    }

    public void SetTerminateFlag()
    {
        m_bTerminate = true;
    }

    public bool IsTerminateFlagSet()
    {
        return m_bTerminate;
    }

    protected abstract void Main();

    private void ThreadMain()
    {
        try
        {
            Main();
        }
        catch (Exception e)
        {
            if (!m_bTerminate)
            {
                UnityEngine.Logger.LogError("thread exception: " + e, UnityEngine.LogLevel.Normal, Predefine.LOG_FILETER_TCP);
            }
        }
    }
}
