/*
 * Shows the program's history as read-only rich text. LoadGrid clears the box and writes each
 * record in Manager.History.Records in list order, each with its own font and color, so repeated
 * calls rebuild the text rather than appending to it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Khendys.Controls;
using ChartLib ;

namespace Chart
{
	public class ctrlHistory : System.Windows.Forms.UserControl
	{
		private Khendys.Controls.ExRichTextBox txtHistory;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ctrlHistory() 
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) 
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.txtHistory = new Khendys.Controls.ExRichTextBox();
			this.SuspendLayout();
			// 
			// txtHistory
			// 
			this.txtHistory.HiglightColor = Khendys.Controls.RtfColor.White;
			this.txtHistory.Location = new System.Drawing.Point(0, 32);
			this.txtHistory.Name = "txtHistory";
			this.txtHistory.ReadOnly = true;
			this.txtHistory.Size = new System.Drawing.Size(704, 336);
			this.txtHistory.TabIndex = 1;
			this.txtHistory.Text = "";
			this.txtHistory.TextColor = Khendys.Controls.RtfColor.Black;
			// 
			// ctrlHistory
			// 
			this.Controls.Add(this.txtHistory);
			this.Name = "ctrlHistory";
			this.Size = new System.Drawing.Size(720, 400);
			this.Load += new System.EventHandler(this.ctrlHistory_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ctrlHistory_Load(object sender, System.EventArgs e)
		{
		}

		public void LoadGrid()
		{
			writeRecords() ;
		}

		public void Clear()
		{
			txtHistory.Clear() ;
		}

		protected void writeRecords()
		{
			txtHistory.Clear() ;
			foreach( HistoryRecord historyRecord in Manager.History.Records )
			{
				txtHistory.InsertTextAsRtf( historyRecord.Message, historyRecord.Font, historyRecord.Color ) ;
			}
		}
	}
}
