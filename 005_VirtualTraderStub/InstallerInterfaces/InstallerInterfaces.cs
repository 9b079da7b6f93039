using System;
using System.IO;

namespace InstallerInterfaces
{
	/// <summary>
	/// Plug-in that downloads the files listed in the update server's manifest.
	/// </summary>
	public interface IDownLoader
	{
		void DownLoadFiles(Stream stream);
	}

	/// <summary>
	/// Plug-in that installs the downloaded files.
	/// </summary>
	public interface IInstaller
	{
		void Run();
	}
}
