/*
 * A read-only rich text window that, when loaded, writes every record in Manager.History in list
 * order, each drawn in the record's own font and colour.
 */
namespace Chart
{
	using System;
	using System.Drawing;
	using Khendys.Controls;

	/// <summary>
	/// Summary description for FormHistory.
	/// </summary>
	public class FormHistory : System.Windows.Forms.Form
	{
		private Khendys.Controls.ExRichTextBox txtHistory;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormHistory()
		{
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

		void InitializeComponent()
		{
			this.txtHistory = new ExRichTextBox();
			this.SuspendLayout();
			// 
			// txtHistory
			// 
			this.txtHistory.HiglightColor = Khendys.Controls.RtfColor.White;
			this.txtHistory.Location = new System.Drawing.Point(16, 16);
			this.txtHistory.Name = "txtHistory";
			this.txtHistory.ReadOnly = true;
			this.txtHistory.Size = new System.Drawing.Size(704, 336);
			this.txtHistory.TabIndex = 0;
			this.txtHistory.Text = "";
			this.txtHistory.TextColor = Khendys.Controls.RtfColor.Black;
			// 
			// FormHistory
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(744, 373);
			this.Controls.Add(this.txtHistory);
			this.Name = "FormHistory";
			this.Text = "54";
			this.Load += new EventHandler(FormHistory_Load);
			this.ResumeLayout(false);
		}

		private void FormHistory_Load(object sender, EventArgs e)
		{
			writeRecords();
		}

		protected void writeRecords()
		{
			foreach(HistoryRecord record in Manager.History.Records)
			{
				// Each message already ends with a line break, so consecutive inserts land on
				// separate lines.
				this.txtHistory.InsertTextAsRtf(record.Message, record.Font, record.Color);
			}
		}
	}
}
