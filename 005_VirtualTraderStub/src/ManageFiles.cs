using System;
using System.Net;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Configuration;
using InstallerInterfaces;

namespace VirtualTraderStub
{
	public class ManageFiles : IDownLoader
	{
        /// <summary>
        /// One WebClient serves both the manifest fetch and every file download.
        /// </summary>
        private WebClient _client = new WebClient();
        private FileList _fileList;
        private string _url;


        /// <summary>
        /// Fetching and parsing the manifest happens in the constructor, so creating this object
        /// needs network access, and a failed fetch or parse throws here.
        /// </summary>
        public ManageFiles()
		{
            _url = ConfigurationManager.AppSettings["WebURL"];
            getFileList();
		}

        private void getFileList()
        {
            string fileName = ConfigurationManager.AppSettings["Manafest"];
            string FileToGet = string.Format("{0}{1}", _url, fileName);
            getFileList(_client.OpenRead(FileToGet));
        }

        private void getFileList(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(FileList));
            XmlReaderSettings settings = new XmlReaderSettings();
            // Ignoring DTDs and clearing the resolver stops the reader from loading outside
            // resources while it parses.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(stream, settings);
            try
            {
                _fileList = (FileList)serializer.Deserialize(reader);
            }
            finally
            {
                // Both reader and stream are closed even when deserializing throws; in that case
                // _fileList keeps its earlier value.
                reader.Close();
                stream.Close();
            }
        }

        /// <summary>
        /// Replaces the manifest with one read from the caller's stream, which gets closed, then
        /// runs the update pass.
        /// </summary>
        public void DownLoadFiles(Stream stream)
        {
            getFileList(stream);
            DownLoadFiles();
        }

        /// <summary>
        /// A file is fetched when it is missing or when its local write time is earlier than the
        /// manifest's LastUpdated; names resolve against the current directory.
        /// </summary>
        public void DownLoadFiles()
        {
            foreach (MyFile file in _fileList.MyFiles)
            {
                if (!File.Exists(file.Name))
                {
                    downLoadFile(file);
                }
                else
                {
                    if (File.GetLastWriteTime(file.Name) < file.LastUpdated)
                    {
                        downLoadFile(file);
                    }
                }
            }
        }

        private void downLoadFile(MyFile file)
        {
            try
            {
                if (!isWithinWorkingFolder(file.Name))
                {
                    // Names that resolve outside the current directory are skipped without any
                    // error.
                    return;
                }
                string FileToGet = string.Format("{0}{1}", file.URL, file.Name);
                string targetFileName = file.Name;
                _client.DownloadFile(FileToGet, targetFileName);
            }
            catch (Exception)
            {
                // A failed download is passed on, so the update is not taken as done.
                throw;
            }
        }

        private static bool isWithinWorkingFolder(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // A trailing separator keeps a sibling such as "C:\app2" from matching base "C:\app\";
            // "..\x.dll" resolves above the base and returns false, and the match ignores case.
            string baseDir = Path.GetFullPath(Directory.GetCurrentDirectory());
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, name));
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
	}

    [XmlRoot("fileList")]
    public class FileList
    {
        private System.Collections.ArrayList listFiles;
        public string StorageURL = string.Empty;

        public FileList()
        {
            // initialization
            listFiles = new System.Collections.ArrayList();
        }

        [XmlElement("file")]
        public MyFile[] MyFiles
        {
            get
            {
                // copy the entire list to a new array
                MyFile[] fileCases = new MyFile[listFiles.Count];
                listFiles.CopyTo(fileCases);
                return fileCases;
            }
            set
            {
                // Assigning null keeps the current list.
                if (value == null) return;
                // clear the existing list and add all elements back
                listFiles.Clear();
                foreach (MyFile fileCase in value)
                    listFiles.Add(fileCase);

            }
        }

        public int AddItem(MyFile file)
        {
            // Returns the index at which the file was added.
            return listFiles.Add(file);
        }
    }

    [Serializable()]
    public struct MyFile
    {
        /// <summary>
        /// URL is the prefix joined to Name to build the download address.
        /// </summary>
        public string URL;
        public string Name;
        public DateTime LastUpdated;
    }
}
