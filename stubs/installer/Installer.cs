using System;
using System.IO;
using InstallerInterfaces;

namespace Installer
{
	/// <summary>
	/// Stand-in for the installer plug-in that the update server ships (stubs/update-server).
	/// It installs nothing: it writes "installer ran <time>" to installer.log in the working
	/// folder so that one can see the updater downloaded and ran it.
	/// </summary>
	public class Installer : IInstaller
	{
		public void Run()
		{
			File.WriteAllText("installer.log", String.Format("installer ran {0}\n", DateTime.Now));
		}
	}
}
