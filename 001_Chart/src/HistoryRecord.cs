/*
 * Stores one history entry as a display-ready line. The message is rewritten as short date, short
 * time and bracketed text plus a line break, and is paired with the font and RTF colour used to
 * draw it. Every constructor goes through init.
 */
using System;
using System.Drawing;
using Khendys.Controls;

namespace Chart
{
	/// <summary>
	/// Summary description for HistoryRecord.
	/// </summary>
	public class HistoryRecord
	{
		private const string CRLF = "\r\n";

		public DateTime _date;

		public string _message = "";

		public Font _font;

		public RtfColor _color;

		public FontStyle _fontStyle;

		public string Message {get{return _message;}}
		public Font Font { get{return _font;}}
		public RtfColor Color
		{
			get{return _color;}
		}

		protected string combineText(DateTime date, string message)
		{
			// The result has the form "<short date> <short time> <message>", and both date and
			// time follow the current culture.
			return date.ToShortDateString() + " " +
				date.ToShortTimeString() + " <" +
				message + ">";
		}

		private void init(DateTime date, string message, Font font, RtfColor color)
		{
			_date = date;
			// The trailing CRLF lets records be written one after another without merging lines.
			_message = combineText(date, message) + CRLF;
			_font = font;
			_color = color;
		}

		public HistoryRecord(DateTime date, string message)
		{
			// Without a font or colour the record uses 8-point Arial in black.
			init(date, message, new Font("Arial",8), RtfColor.Black);
		}

		public HistoryRecord(DateTime date, string message, Font font)
		{
			init(date, message, font, RtfColor.Black);
		}

		public HistoryRecord(DateTime date, string message, Font font, RtfColor color)
		{
			init(date, message, font, color);
		}
	}
}
