using System.Diagnostics;

/// <summary>
/// Clock for timing path finding and logic steps, in milliseconds.
/// </summary>
public static class PathFinderPerformanceTest
{
    private static readonly Stopwatch s_watch = Stopwatch.StartNew();

    public static double GetTime()
    {
        return s_watch.Elapsed.TotalMilliseconds;
    }
}
