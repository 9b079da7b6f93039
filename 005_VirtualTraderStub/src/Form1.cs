using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Configuration;
using System.Diagnostics;

using InstallerInterfaces;

namespace VirtualTraderStub
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonSerialize;
		private System.Windows.Forms.Label labelMessage;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private enum ErrorType 
		{
			NoErrors,
			DownLoadError,
			InstallerError
		};
		private ErrorType _errorType;
		private string _lastError = string.Empty;
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonSerialize = new System.Windows.Forms.Button();
			this.labelMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonSerialize
			// 
			this.buttonSerialize.Location = new System.Drawing.Point(207, 8);
			this.buttonSerialize.Name = "buttonSerialize";
			this.buttonSerialize.Size = new System.Drawing.Size(75, 23);
			this.buttonSerialize.TabIndex = 1;
			this.buttonSerialize.Text = "Serialize";
			this.buttonSerialize.Visible = false;
			this.buttonSerialize.Click += new System.EventHandler(this.buttonSerialize_Click);
			// 
			// labelMessage
			// 
			this.labelMessage.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMessage.ForeColor = System.Drawing.Color.Maroon;
			this.labelMessage.Location = new System.Drawing.Point(23, 34);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(531, 49);
			this.labelMessage.TabIndex = 2;
			this.labelMessage.Text = "Checking for Virtual Stock Trader software updates.";
			this.labelMessage.Click += new System.EventHandler(this.labelMessage_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(571, 87);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonSerialize);
			this.Name = "Form1";
			this.Text = "Virtual Stock Trader Updater";
			this.Shown += new System.EventHandler(this.Form1_Shown);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Windows Forms requires a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
		}

		private void buttonDownLoadFile_Click(object sender, System.EventArgs e)
		{
		}

		private Stream getStream()
		{
			WebClient webclient = new WebClient();
			string manafest = ConfigurationManager.AppSettings["Manafest"];
			string webURL = ConfigurationManager.AppSettings["WebURL"];
			// Plain concatenation, so WebURL must already end with the separator the manifest name
			// needs.
			string url = String.Format("{0}{1}",webURL,manafest);
			Stream stream = webclient.OpenRead(url);
			return stream;
		}
		private void downLoadFiles()
		{
			try
			{
				string downLoaderFile = ConfigurationManager.AppSettings["Downloader"];
				// A missing Downloader key gives a path ending in a backslash, which LoadFile
				// rejects and which is recorded as a download error.
				string path = String.Format("{0}\\{1}", 
				Application.StartupPath, 
				downLoaderFile);
				Assembly dllAssembly = Assembly.LoadFile(path);
//
// Get all the classes in the assembly
				Type[] types = dllAssembly.GetTypes();
//
// Check each class for the IDownLoader interface
				foreach (Type type in types)
				{
					// Verify that this type is a class and not an interface.
					if (type.IsClass && !type.IsNotPublic)
					{
						// Get a list of all the interfaces
						// implmented by this type.
						System.Type[] interfaces;
						interfaces = type.GetInterfaces();
						
						// If the class implments IDownLoader,
						// create an instance of it and call its methods.
						if(((IList)interfaces).Contains(typeof(IDownLoader)))
						{
							IDownLoader downLoader;
							// The class needs a public parameterless constructor; otherwise the
							// exception is recorded as a download error.
							downLoader = (IDownLoader)Activator.CreateInstance(type);
							// Each matching class gets its own freshly opened manifest stream.
							Stream stream = getStream();
							downLoader.DownLoadFiles(stream);
						}
					} // End if (type.IsClass && !type.IsNotPublic)
				} // End foreach (Type type in types)
			}
			catch(Exception exc)
			{
				// Any exception, including a missing config key or a failed load, ends the scan,
				// so classes after the failing one are not run.
				_lastError = exc.Message;
				_errorType = ErrorType.DownLoadError;
			} 
		}
		private void runInstaller()
		{
			try
			{
				string installerFile = ConfigurationManager.AppSettings["InstallerFile"];
				installerFile = String.Format("{0}\\{1}", 
					Application.StartupPath, 
					installerFile);
				Assembly dllAssembly = Assembly.LoadFile(installerFile);
//
// Get all the classes in the assembly
				Type[] types = dllAssembly.GetTypes();
//
// Check each class for the IInstaller interface
				foreach (Type type in types)
				{
					// Verify that this type is a class and
					// not an interface.
					if (type.IsClass && !type.IsNotPublic)
					{
						// Get a list of all the interfaces
						// implmented by this type.
						System.Type[] interfaces;
						interfaces = type.GetInterfaces();
						
						// If the class implments IInstaller,
						// create an instance of it and call its methods.
						if(((IList)interfaces).Contains(typeof(IInstaller)))
						{
							IInstaller installer;
							installer = (IInstaller)System.Activator.CreateInstance(type);
							installer.Run();
						}
					} // End if (type.IsClass && !type.IsNotPublic)
				} // End foreach (Type type in types)
			}
			catch(Exception exc)
			{
				_lastError = exc.Message;
				_errorType = ErrorType.InstallerError;
			} 
		}



		private void buttonSerialize_Click(object sender, System.EventArgs e)
		{
			FileList fl = new FileList();
			MyFile mf = new MyFile();
			mf.LastUpdated = DateTime.Now;
			mf.Name = "TestName";
			fl.AddItem(mf);

			XmlSerializer ser = new XmlSerializer(typeof(FileList));
			string path = "manafest.xml";

			// FileMode.Create overwrites any existing manifest.xml in the current working
			// directory.
			Stream xmlStream = new FileStream(path, FileMode.Create);			
			XmlWriter writer = new XmlTextWriter(xmlStream,new UTF8Encoding());
			ser.Serialize(writer,fl);
			writer.Close();
		}
		private void deserialize()
		{
		}

		private void Form1_Shown(object sender, System.EventArgs e)
		{
			// Lets the form paint its label before the download and install run, since both block
			// the UI thread.
			Application.DoEvents();
			downLoadFiles();
			// _errorType starts at NoErrors, the enum's zero value, so the installer runs only
			// when the download step threw nothing.
			if(_errorType == ErrorType.NoErrors)
			{
				runInstaller();
			}
// Launch Virtual Stock Trader
			switch(_errorType)
			{
				case ErrorType.DownLoadError:
					labelMessage.Text = "Could not conntact the server to update the program.";
					break;
				case ErrorType.InstallerError:
					labelMessage.Text = "An errror occurred when running the installer.";
					break;
				// The program is launched and the updater closes only when both steps succeeded;
				// after an error the form stays open showing the message.
				default:
					string programPath = ConfigurationManager.AppSettings["ProgramPath"];
					Process.Start(programPath);
					Close();
					break;
			}
		}

		private void labelMessage_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
