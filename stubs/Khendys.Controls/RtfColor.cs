// Small stand-in for the outside Khendys.Controls library: only the colours that the
// program uses.
namespace Khendys.Controls
{
	public enum RtfColor
	{
		Black,
		White,
		Red,
		Green
	}
}
