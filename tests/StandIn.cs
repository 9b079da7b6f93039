/*
 * Runs python3 with the given arguments in the repository root and throws away its output, then
 * tries a TCP connection to the port up to 100 times, 100 ms apart. The first connection that
 * opens ends the constructor. If none opens after about ten seconds, the process is killed and the
 * constructor throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Starts a stand-in server (a python3 command run from the repository root) for the tests and
/// stops it again; waits until it accepts connections on its port.
/// </summary>
public sealed class StandIn : IDisposable
{
    public static readonly string Root = FindRoot();
    private readonly Process _process;

    public StandIn(string pythonArguments, int port)
    {
        var info = new ProcessStartInfo("python3", pythonArguments)
        {
            WorkingDirectory = Root,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        _process = Process.Start(info);
        // Both streams are read and discarded so the child never stalls on a full pipe.
        _process.OutputDataReceived += (s, e) => { };
        _process.ErrorDataReceived += (s, e) => { };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
        for (int i = 0; i < 100; i++)
        {
            try { using (new TcpClient("127.0.0.1", port)) return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        Dispose();
        throw new InvalidOperationException("stand-in did not start: python3 " + pythonArguments);
    }

    public void Dispose()
    {
        if (!_process.HasExited) { _process.Kill(); _process.WaitForExit(); }
    }

    private static string FindRoot()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "VirtualTrader.slnx")))
            dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
        return dir;
    }
}
