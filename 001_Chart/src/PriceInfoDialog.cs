/*
 * Shows one bar's values in a small fixed tool window. The constructor lays out six stacked
 * labels, and SetPriceInfo fills them from a StockPoint, so the same window can be refilled for
 * another bar.
 */
using System.Windows.Forms;

using StockLib;

namespace Chart
{
	/// <summary>
	/// Shows the date, prices and volume of one bar.
	/// </summary>
	public class PriceInfoDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.Label labelOpen;
		private System.Windows.Forms.Label labelHigh;
		private System.Windows.Forms.Label labelLow;
		private System.Windows.Forms.Label labelClose;
		private System.Windows.Forms.Label labelVolume;

		public PriceInfoDialog()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelDate = new System.Windows.Forms.Label();
			this.labelOpen = new System.Windows.Forms.Label();
			this.labelHigh = new System.Windows.Forms.Label();
			this.labelLow = new System.Windows.Forms.Label();
			this.labelClose = new System.Windows.Forms.Label();
			this.labelVolume = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelDate
			// 
			this.labelDate.Location = new System.Drawing.Point(8, 8);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(136, 16);
			// 
			// labelOpen
			// 
			this.labelOpen.Location = new System.Drawing.Point(8, 24);
			this.labelOpen.Name = "labelOpen";
			this.labelOpen.Size = new System.Drawing.Size(136, 16);
			// 
			// labelHigh
			// 
			this.labelHigh.Location = new System.Drawing.Point(8, 40);
			this.labelHigh.Name = "labelHigh";
			this.labelHigh.Size = new System.Drawing.Size(136, 16);
			// 
			// labelLow
			// 
			this.labelLow.Location = new System.Drawing.Point(8, 56);
			this.labelLow.Name = "labelLow";
			this.labelLow.Size = new System.Drawing.Size(136, 16);
			// 
			// labelClose
			// 
			this.labelClose.Location = new System.Drawing.Point(8, 72);
			this.labelClose.Name = "labelClose";
			this.labelClose.Size = new System.Drawing.Size(136, 16);
			// 
			// labelVolume
			// 
			this.labelVolume.Location = new System.Drawing.Point(8, 88);
			this.labelVolume.Name = "labelVolume";
			this.labelVolume.Size = new System.Drawing.Size(136, 16);
			// 
			// PriceInfoDialog
			// 
			this.ClientSize = new System.Drawing.Size(152, 112);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.labelOpen);
			this.Controls.Add(this.labelHigh);
			this.Controls.Add(this.labelLow);
			this.Controls.Add(this.labelClose);
			this.Controls.Add(this.labelVolume);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "PriceInfoDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Price";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Prices get two decimals, so a close of 12.5 reads "Close: 12.50". Volume gets group
		/// separators, so 1234567 reads "1,234,567" under a comma culture.
		/// </summary>
		public void SetPriceInfo(StockPoint stockPoint)
		{
			this.labelDate.Text = "Date: " + stockPoint.date.ToShortDateString();
			this.labelOpen.Text = "Open: " + stockPoint.open.ToString("0.00");
			this.labelHigh.Text = "High: " + stockPoint.high.ToString("0.00");
			this.labelLow.Text = "Low: " + stockPoint.low.ToString("0.00");
			this.labelClose.Text = "Close: " + stockPoint.close.ToString("0.00");
			this.labelVolume.Text = "Volume: " + stockPoint.volume.ToString("#,0");
		}
	}
}
