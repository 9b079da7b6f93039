using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Chart
{
	/// <summary>
	/// Opens WebURL. The address is always shown at the top, with a link that opens it in the
	/// user's own web browser.
	/// </summary>
	public class FormWebBrowser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxURL;
		private System.Windows.Forms.LinkLabel linkLabelOpen;
		private System.Windows.Forms.WebBrowser webBrowser;
		private string _webURL = "";

		public FormWebBrowser()
		{
			InitializeComponent();
		}

		public string WebURL
		{
			get { return _webURL; }
			set
			{
				_webURL = value;
				this.textBoxURL.Text = value;
				this.Text = value;
			}
		}

		private void InitializeComponent()
		{
			this.textBoxURL = new System.Windows.Forms.TextBox();
			this.linkLabelOpen = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// textBoxURL
			// 
			this.textBoxURL.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxURL.Name = "textBoxURL";
			this.textBoxURL.ReadOnly = true;
			this.textBoxURL.TabIndex = 0;
			// 
			// linkLabelOpen
			// 
			this.linkLabelOpen.Dock = System.Windows.Forms.DockStyle.Top;
			this.linkLabelOpen.Name = "linkLabelOpen";
			this.linkLabelOpen.Size = new System.Drawing.Size(800, 23);
			this.linkLabelOpen.TabIndex = 1;
			this.linkLabelOpen.TabStop = true;
			this.linkLabelOpen.Text = "Open this address in your web browser";
			this.linkLabelOpen.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOpen_LinkClicked);
			// 
			// FormWebBrowser
			// 
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.linkLabelOpen);
			this.Controls.Add(this.textBoxURL);
			this.Name = "FormWebBrowser";
			this.Text = "Web Browser";
			this.Load += new System.EventHandler(this.FormWebBrowser_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void FormWebBrowser_Load(object sender, EventArgs e)
		{
			// Mono's WebBrowser needs a Gecko engine that is seldom installed, and without it the
			// page stays blank with no error: there only the address and the link are shown.
			if (Type.GetType("Mono.Runtime") != null)
				return;

			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Controls.Add(this.webBrowser);
			this.webBrowser.BringToFront();
			this.webBrowser.Navigate(_webURL);
		}

		private void linkLabelOpen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start(_webURL);
			}
			catch
			{
				MessageBox.Show(this, "No web browser could be started. Copy the address above into one.", "Web Browser");
			}
		}
	}
}
