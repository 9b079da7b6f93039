using System.Collections;

namespace Chart
{
	/// <summary>
	/// Finds the n points that end at pos. With short history the start clamps at 0 and the
	/// window holds fewer points.
	/// </summary>
	public class CalcStartPos
	{
		public static int GetStartPos(ArrayList points, int pos, int n)
		{
			if (pos > points.Count - 1)
				pos = points.Count - 1;
			int start = pos - n + 1;
			if (start < 0)
				start = 0;
			return start;
		}

		public static int GetWindow(ArrayList points, int pos, int n)
		{
			if (pos > points.Count - 1)
				pos = points.Count - 1;
			return pos - GetStartPos(points, pos, n) + 1;
		}
	}
}
