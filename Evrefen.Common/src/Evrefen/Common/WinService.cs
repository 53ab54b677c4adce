/*
 * Wraps ServiceController to start, stop and restart Windows services by name and to ask whether
 * they exist and what state they are in. Each start or stop issues the command, then blocks in
 * WaitForStatus until the target state is reached, and WaitForStatus throws if the timeout passes
 * first. Overloads without a timeout use 60 seconds, integer timeouts are read as milliseconds,
 * and all of them lead into the TimeSpan versions.
 */
using System;
using System.ServiceProcess;

namespace Evrefen.Common
{
public class WinService
{
    private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(60);

    public static void Start(string serviceName)
    {
        Start(serviceName, DefaultTimeout);
    }

    public static void Start(string serviceName, int timeoutMilliseconds)
    {
        Start(serviceName, TimeSpan.FromMilliseconds(timeoutMilliseconds));
    }

    public static void Start(string serviceName, TimeSpan timeout)
    {
        using (var service = new ServiceController(serviceName))
        {
            service.Start();
            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
        }
    }

    public static void Stop(string serviceName)
    {
        Stop(serviceName, DefaultTimeout);
    }

    public static void Stop(string serviceName, int timeoutMilliseconds)
    {
        Stop(serviceName, TimeSpan.FromMilliseconds(timeoutMilliseconds));
    }

    public static void Stop(string serviceName, TimeSpan timeout)
    {
        using (var service = new ServiceController(serviceName))
        {
            service.Stop();
            service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
        }
    }

    public static void Restart(string serviceName)
    {
        Restart(serviceName, DefaultTimeout);
    }

    public static void Restart(string serviceName, int timeoutMilliseconds)
    {
        Restart(serviceName, TimeSpan.FromMilliseconds(timeoutMilliseconds));
    }

    public static void Restart(string serviceName, TimeSpan timeout)
    {
        using (var service = new ServiceController(serviceName))
        {
            //get stop started time
            int millisec1 = Environment.TickCount;
            service.Stop();
            service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
            // count the rest of the timeout
			int millisec2 = Environment.TickCount;
            // One timeout covers both halves. The time spent waiting for the stop is subtracted
            // before the wait for the start, so with 60 seconds and a stop taking 15000 ms the
            // start gets 45 seconds.
            timeout = TimeSpan.FromMilliseconds(timeout.TotalMilliseconds - (millisec2 - millisec1));
            service.Start();
            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
        }
    }

    /// <summary>
    /// Searches every installed service and compares names ignoring case.
    /// </summary>
    public static bool Exists(string serviceName)
    {
        return Array.Exists(ServiceController.GetServices(),
            service => string.Equals(service.ServiceName, serviceName, StringComparison.InvariantCultureIgnoreCase));
    }

    public static bool IsRunning(string serviceName)
    {
        // A null from GetService is allowed in using. Dispose is then skipped and the method
        // returns false; Status returns null in the same case.
        using (var service = GetService(serviceName))
            if (service != null)
            {
                return service.Status == ServiceControllerStatus.Running;
            }

        return false;
    }

    public static bool IsStopped(string serviceName)
    {
        using (var service = GetService(serviceName))
            if (service != null)
            {
                return service.Status == ServiceControllerStatus.Stopped;
            }

        return false;
    }

    public static ServiceControllerStatus? Status(string serviceName)
    {
        using (var service = GetService(serviceName))
            if (service != null)
            {
                return service.Status;
            }

        return null;
    }

    /// <summary>
    /// Returns the first service whose name matches exactly, including case, or null when none
    /// does. A name that Exists accepts can still give null here if its case differs.
    /// </summary>
    public static ServiceController GetService(string serviceName)
    {
        return Array.Find(ServiceController.GetServices(),
            serviceInt => string.Equals(serviceInt.ServiceName, serviceName));
    }
}
}
