// Small stand-in for the outside Khendys.Controls ExRichTextBox: a RichTextBox that appends
// text in a given font and colour.
using System.Drawing;
using System.Windows.Forms;

namespace Khendys.Controls
{
	public class ExRichTextBox : RichTextBox
	{
		private RtfColor _highlightColor = RtfColor.White;
		private RtfColor _textColor = RtfColor.Black;

		public RtfColor HiglightColor
		{
			get { return _highlightColor; }
			set { _highlightColor = value; }
		}

		public RtfColor TextColor
		{
			get { return _textColor; }
			set { _textColor = value; }
		}

		/// <summary>
		/// Appends the text at the end of the box in the given font and colour.
		/// </summary>
		public void InsertTextAsRtf(string text, Font font, RtfColor color)
		{
			// Under Mono, formatting set before the handle exists is lost when it is made.
			if (!this.IsHandleCreated)
				this.CreateHandle();
			int start = this.TextLength;
			this.AppendText(text);
			this.Select(start, this.TextLength - start);
			this.SelectionFont = font;
			this.SelectionColor = Color.FromName(color.ToString());
			this.Select(this.TextLength, 0);
		}
	}
}
