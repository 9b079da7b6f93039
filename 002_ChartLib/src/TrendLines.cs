/*
 * Contract for trend lines that rescale to a Y scale and candle data, and draw with a pen.
 */
using System.Drawing;
using System.Collections;

namespace ChartLib
{
    public interface TrendLines
    {         
        void Rescale(ScaleY scaleY, ArrayList xValues, ArrayList candleStickData);
        void Draw(Graphics graphics, Pen pen);
    }
}
