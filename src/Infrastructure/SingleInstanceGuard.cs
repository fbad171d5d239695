using System.Threading;

namespace CytaVex.Infrastructure;

public static class SingleInstanceGuard
{
    // Kept in a static field, so held for the life of the process.
    private static Mutex? _mutex;

    public static bool TryAcquire()
    {
        _mutex = new Mutex(true, "CytaVex.SingleInstance", out var createdNew);
        return createdNew;
    }
}
