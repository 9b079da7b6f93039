/*
 * A read-only window that shows RTF through TextToPrint. Set TextToPrint only after construction,
 * because the box is created in InitializeComponent.
 */
using System;
using System.Windows.Forms;

namespace Chart
{
	/// <summary>
	/// Shows the filled-in bill (an RTF text).
	/// </summary>
	public class FormPrintBill : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox richTextBoxBill;

		public FormPrintBill()
		{
			InitializeComponent();
		}

		public string TextToPrint
		{
			get { return this.richTextBoxBill.Rtf; }
			set { this.richTextBoxBill.Rtf = value; }
		}

		private void InitializeComponent()
		{
			this.richTextBoxBill = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// richTextBoxBill
			// 
			this.richTextBoxBill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBoxBill.Name = "richTextBoxBill";
			this.richTextBoxBill.ReadOnly = true;
			this.richTextBoxBill.TabIndex = 0;
			// 
			// FormPrintBill
			// 
			this.ClientSize = new System.Drawing.Size(500, 400);
			this.Controls.Add(this.richTextBoxBill);
			this.Name = "FormPrintBill";
			this.Text = "Bill";
			this.ResumeLayout(false);
		}
	}
}
