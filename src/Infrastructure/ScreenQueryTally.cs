/*
 * Counts SQL commands and sums their time until a screen drains the totals.
 */
using System;
using System.Threading;

namespace CytaVex.Infrastructure;

public static class ScreenQueryTally
{
    private static int _queries;
    private static long _ticks;

    public static void Record(TimeSpan duration)
    {
        Interlocked.Increment(ref _queries);
        Interlocked.Add(ref _ticks, duration.Ticks);
    }

    /// <summary>
    /// Returns both totals and resets them. For example, three 2.5 ms commands give 3 queries and
    /// 75000 ticks, which truncate to 7 ms.
    /// </summary>
    public static (string Screen, int Queries, long SqlMs) Drain(string screen) =>
        (screen, Interlocked.Exchange(ref _queries, 0), Interlocked.Exchange(ref _ticks, 0) / TimeSpan.TicksPerMillisecond);
}
