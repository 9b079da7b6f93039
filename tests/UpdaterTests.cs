/*
 * Tests the updater both in-process and as a separate Mono process, against a Python HTTP server
 * serving the update folder on port 18081. In-process runs go through RunInUpdaterDomain, which
 * switches the current directory to a work folder and runs a static callback in a fresh AppDomain
 * set up with the updater's config file. Results come back through that domain's data. Process
 * runs use CopyUpdater to build a temp copy of the updater with edited settings, then StartUpdater
 * and ExitsWithin to see whether it closes in time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml.Linq;
using InstallerInterfaces;
using VirtualTraderStub;
using Xunit;

/// <summary>
/// Tests in this collection never run in parallel with any other collection.
/// </summary>
[CollectionDefinition("Updater", DisableParallelization = true)]
public class UpdaterCollection { }

/// <summary>
/// The updater (005_VirtualTraderStub) against the update-server stand-in (stubs/update-server).
/// Runs alone: ManageFiles works in the current directory, which is process-wide.
/// </summary>
[Collection("Updater")]
public class UpdaterTests : IDisposable
{
    private const string Server = "-m http.server --bind 127.0.0.1 18081 --directory stubs/update-server";
    private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
    private static readonly string Served = Path.Combine(StandIn.Root, "stubs", "update-server");
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own random temp folder,
    /// deleted with its contents in Dispose.
    /// </summary>
    private readonly string _temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    public void Dispose()
    {
        Directory.Delete(_temp, true);
    }

    [Fact]
    public void ManageFilesDownloadsMissingAndOlderFilesOnlyInsideTheWorkingFolder()
    {
        string work = Directory.CreateDirectory(Path.Combine(_temp, "work")).FullName;
        File.WriteAllText(Path.Combine(work, "readme.txt"), "older");
        // The local readme is made older than the served one, so it must be replaced;
        // Installer.dll, written just now, must be kept.
        File.SetLastWriteTime(Path.Combine(work, "readme.txt"), new DateTime(2001, 1, 1));
        File.WriteAllText(Path.Combine(work, "Installer.dll"), "newer");
        using (new StandIn(Server, 18081))
            RunInUpdaterDomain(work, DownLoadFromServer);
        Assert.Equal(File.ReadAllText(Path.Combine(Served, "notes.txt")), File.ReadAllText(Path.Combine(work, "notes.txt")));
        Assert.Equal(File.ReadAllText(Path.Combine(Served, "readme.txt")), File.ReadAllText(Path.Combine(work, "readme.txt")));
        Assert.Equal("newer", File.ReadAllText(Path.Combine(work, "Installer.dll")));
        // Nothing may be written to the parent of the working folder.
        Assert.False(File.Exists(Path.Combine(_temp, "outside.txt")));
    }

    [Fact]
    public void ManageFilesReadsTheManifestThatButtonSerializeWrites()
    {
        using (new StandIn(Server, 18081))
            Assert.Equal("1 TestName True True", RunInUpdaterDomain(_temp, SerializeAndRead));
    }

    [Fact]
    public void UpdaterDownloadsRunsTheInstallerStartsTheProgramAndCloses()
    {
        string dir = CopyUpdater(null, null);
        using (new StandIn(Server, 18081))
        using (Process updater = StartUpdater(dir))
        {
            Assert.True(ExitsWithin(updater, 30000));
            Assert.Contains("Virtual Stock Trader stand-in started", updater.StandardOutput.ReadToEnd());
        }
        Assert.True(File.Exists(Path.Combine(dir, "notes.txt")));
        Assert.StartsWith("installer ran", File.ReadAllText(Path.Combine(dir, "installer.log")));
    }

    [Fact]
    public void UpdaterStaysOpenWhenTheServerIsDown()
    {
        string dir = CopyUpdater(null, null);
        using (Process updater = StartUpdater(dir))
            Assert.False(ExitsWithin(updater, 5000));
        Assert.False(File.Exists(Path.Combine(dir, "notes.txt")));
    }

    [Fact]
    public void UpdaterStaysOpenWhenTheInstallerFails()
    {
        // Points InstallerFile at a DLL that isn't there, so installing fails after the download.
        string dir = CopyUpdater("InstallerFile", "NoSuchInstaller.dll");
        using (new StandIn(Server, 18081))
        using (Process updater = StartUpdater(dir))
        {
            Assert.False(ExitsWithin(updater, 5000));
            Assert.DoesNotContain("stand-in started", updater.StandardOutput.ReadToEnd());
        }
        Assert.True(File.Exists(Path.Combine(dir, "notes.txt")));
        Assert.False(File.Exists(Path.Combine(dir, "installer.log")));
    }

    // ManageFiles reads WebURL and Manafest from the running program's config: give it the
    // updater's own VirtualTraderStub.exe.config in an AppDomain of its own.
    private static string RunInUpdaterDomain(string workDir, CrossAppDomainDelegate action)
    {
        // Mono's GDI+ hands its token only to the AppDomain that starts it first, and one without
        // it never releases an image; start it in the tests' own AppDomain before the updater's.
        new System.Drawing.Bitmap(1, 1).Dispose();
        // The new domain loads assemblies from the test output folder and reads the updater's
        // config.
        var setup = new AppDomainSetup { ApplicationBase = Bin, ConfigurationFile = Path.Combine(Bin, "VirtualTraderStub.exe.config") };
        AppDomain domain = AppDomain.CreateDomain("updater", null, setup);
        string cwd = Directory.GetCurrentDirectory();
        // The working directory is process-wide; it is set for the callback and restored in
        // finally, even when the callback throws.
        Directory.SetCurrentDirectory(workDir);
        try
        {
            domain.DoCallBack(action);
            // The callback stores its result under "result" in its own domain; this is null when
            // it stores nothing.
            return (string)domain.GetData("result");
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
            AppDomain.Unload(domain);
        }
    }

    private static void DownLoadFromServer()
    {
        IDownLoader downLoader = new ManageFiles();
        downLoader.DownLoadFiles(new WebClient().OpenRead("http://127.0.0.1:18081/manifest.xml"));
    }

    private static void SerializeAndRead()
    {
        // Form1 is found by name in the updater assembly, and its handler is invoked with a null
        // sender, which leaves manafest.xml in the current directory to be read next.
        Type form1 = typeof(ManageFiles).Assembly.GetType("VirtualTraderStub.Form1");
        using (IDisposable form = (IDisposable)Activator.CreateInstance(form1))
            form1.GetMethod("buttonSerialize_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        ManageFiles files = new ManageFiles();
        // The entry has no URL, so its download fails, and that failure is passed on.
        Exception failed = Record.Exception(() => files.DownLoadFiles(File.OpenRead("manafest.xml")));
        // _fileList is read by reflection to see what the manifest was parsed into.
        FileList list = (FileList)typeof(ManageFiles).GetField("_fileList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(files);
        MyFile file = list.MyFiles[0];
        AppDomain.CurrentDomain.SetData("result", string.Format("{0} {1} {2} {3}", list.MyFiles.Length, file.Name, DateTime.Now - file.LastUpdated < TimeSpan.FromMinutes(1), failed is WebException));
    }

    // A temp copy of the updater's build output folder, with the program stand-in at ProgramPath
    // and one more setting changed.
    private string CopyUpdater(string key, string value)
    {
        // Maps the tests' output path onto the updater project: e.g. Bin = Root/tests/bin/Debug/
        // gives the suffix bin/Debug/ and so Root/005_VirtualTraderStub/bin/Debug/.
        string outDir = Path.Combine(StandIn.Root, "005_VirtualTraderStub", Bin.Substring(Path.Combine(StandIn.Root, "tests").Length + 1));
        string dir = Directory.CreateDirectory(Path.Combine(_temp, "updater")).FullName;
        foreach (string name in new[] { "VirtualTraderStub.exe", "VirtualTraderStub.exe.config", "InstallerInterfaces.dll" })
            File.Copy(Path.Combine(outDir, name), Path.Combine(dir, name));
        File.Copy(Path.Combine(StandIn.Root, "tests", "ProgramStandIn.sh"), Path.Combine(dir, "ProgramStandIn.sh"));
        string config = Path.Combine(dir, "VirtualTraderStub.exe.config");
        XDocument doc = XDocument.Load(config);
        // Single throws unless exactly one add element carries the key.
        doc.Descendants("add").Single(e => (string)e.Attribute("key") == "ProgramPath").SetAttributeValue("value", "ProgramStandIn.sh");
        if (key != null)
            doc.Descendants("add").Single(e => (string)e.Attribute("key") == key).SetAttributeValue("value", value);
        doc.Save(config);
        return dir;
    }

    private static Process StartUpdater(string dir)
    {
        var info = new ProcessStartInfo("mono", "VirtualTraderStub.exe") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
        // MONO_IOMAP=all makes Mono resolve file paths case-insensitively and with either slash.
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        return Process.Start(info);
    }

    /// <summary>
    /// Returns whether the process exited in time; if not, it is killed and waited for, so no
    /// updater outlives the test.
    /// </summary>
    private static bool ExitsWithin(Process process, int milliseconds)
    {
        if (process.WaitForExit(milliseconds))
            return true;
        process.Kill();
        process.WaitForExit();
        return false;
    }
}
