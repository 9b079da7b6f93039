/*
 * Paints a two-pixel horizontal line in LineColor across the middle of the control; the LineColor
 * setter invalidates, so a new colour shows on the next paint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Chart
{
	/// <summary>
	/// Shows a horizontal line in LineColor, as a legend sample.
	/// </summary>
	public class ctrlLine : System.Windows.Forms.UserControl
	{
		private Color _lineColor = Color.Black;

		public Color LineColor
		{
			get
			{
				return _lineColor;
			}
			set
			{
				_lineColor = value;
				Invalidate();
			}
		}

		public ctrlLine()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.Name = "ctrlLine";
			this.Size = new System.Drawing.Size(24, 8);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ctrlLine_Paint);
		}

		private void ctrlLine_Paint(object sender, PaintEventArgs e)
		{
			Pen pen = new Pen(_lineColor, 2);
			// At the default 24 by 8 size, the line runs at y 4 from x 0 to 24.
			int y = ClientRectangle.Height / 2;
			e.Graphics.DrawLine(pen, 0, y, ClientRectangle.Width, y);
			pen.Dispose();
		}
	}
}
