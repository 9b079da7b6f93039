/*
 * Drives the chart through the main window: each test starts a fresh program with ACME chosen,
 * sets options, presses buttons, and sends clicks and moves to the chart control. It then reads
 * private view state and the drawn bitmap's pixels. The helpers depend on private names such as
 * _manageScreenView, _window and _drawingArea.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Chart;
using ChartLib;
using StockLib;
using Xunit;
using static Ui;

[Collection("Quotes")]
public class ChartViewTests
{
    /// <summary>
    /// Qualified because ChartLib also declares a ChartOptions; this one is the options panel
    /// control found by name.
    /// </summary>
    static Chart.ChartOptions Opts(Form1 f) => Find<Chart.ChartOptions>(f, "chartOptions1");
    static ChartCtrl Chart(Form1 f) => Find<ChartCtrl>(f, "chartCtrl1");
    static ManageScreenView View(ChartCtrl c) => Get<ManageScreenView>(c, "_manageScreenView");
    /// <summary>
    /// Gives the x pixel at the centre of visible bar i, taking a 5-pixel left margin and 65 pixels
    /// off the width, shared among _window bars. With width 465 and 40 bars, bar 10 gives 5 + 10.5
    /// × 400 / 40 = 110.
    /// </summary>
    static int BarX(ChartCtrl c, int i) => 5 + (int)((i + 0.5f) * (c.Width - 65) / Get<int>(View(c), "_window"));

    static void Press(Form1 f, string name)
    {
        // A button on a hidden tab page ignores PerformClick.
        Button b = Find<Button>(Opts(f), name);
        // A button sits either directly on a tab page or on a control inside one, so the tab
        // holding it is selected first.
        Find<TabControl>(Opts(f), "tabControl").SelectedTab = b.Parent as TabPage ?? (TabPage)b.Parent.Parent;
        b.PerformClick();
    }

    // Not Ui.Call: Control.OnMouseDown(MouseEventArgs) makes the name ambiguous.
    static void Click(ChartCtrl c, int x, int y) => typeof(ChartCtrl).GetMethod("OnMouseDown",
        BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(MouseEventArgs) }, null)
        .Invoke(c, new object[] { c, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });

    // A preview drawn on a mouse move releases the bitmap it replaces.
    static void Move(ChartCtrl c, int x, int y)
    {
        Bitmap before = Get<Bitmap>(c, "_drawingArea");
        Call(c, "ChartCtrl_MouseMove", c, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        // A disposed Bitmap throws ArgumentException on Width, which is how the test sees that the
        // old bitmap was released.
        Assert.NotSame(before, Get<Bitmap>(c, "_drawingArea"));
        Assert.Throws<System.ArgumentException>(() => before.Width);
    }

    static int[] Pixels(ChartCtrl c)
    {
        Bitmap b = Get<Bitmap>(c, "_drawingArea");
        // Flattens the bitmap row by row into ARGB values, so a test can ask whether a colour was
        // drawn anywhere.
        return Enumerable.Range(0, b.Width * b.Height).Select(i => b.GetPixel(i % b.Width, i / b.Width).ToArgb()).ToArray();
    }

    [Fact]
    public void WeekViewWithRsiAveragesAndBandsShowsTheLastWeeklyBars()
    {
        using (Form1 form = Start("ACME"))
        {
            var opts = Opts(form);
            // The chained assignment checks both the weekly radio button and the RSI one.
            Find<RadioButton>(opts, "rdWeek").Checked = Find<RadioButton>(opts, "rdWithRSI").Checked = true;
            foreach (string name in new[] { "chkShowBand", "chkDisplayAvg1", "chkDisplayAvg2" })
                Find<CheckBox>(opts, name).Checked = true;
            Find<TextBox>(opts, "txtPoints").Text = "30";
            Find<TextBox>(opts, "txtPeriodAvg2").Text = "10";
            Press(form, "btnRedraw");

            Stock acme = Manager.GetStock("ACME");
            // The expected weekly bar count comes from the same converter over the daily points up
            // to CurPos.
            int weeks = new StockDataConverter(acme.StockPoints).GetWeekData(acme.CurPos).Count;
            ManageScreenView view = View(Chart(form));
            // With 30 points, the view must start 30 weekly bars before the end and show exactly
            // 30.
            Assert.Equal(new[] { weeks - 30, 30 }, new[] { Get<int>(view, "_startPos"), Get<int>(view, "_window") });
            var last = (StockPoint)Get<ArrayList>(view, "_points")[weeks - 1];
            Assert.Equal(((StockPoint)acme.StockPoints[acme.CurPos]).close, last.close);
            // The last weekly bar closes at the current day's close and carries its week's Monday
            // as its date.
            Assert.Equal(System.DayOfWeek.Monday, last.date.DayOfWeek);
            int[] drawn = Pixels(Chart(form));
            foreach (Color colour in new[] { Color.BlueViolet, Color.DarkOrange, Color.Purple, Color.SteelBlue })
                Assert.Contains(colour.ToArgb(), drawn); // the averages, RSI, volume
        }
    }

    [Theory]
    [InlineData("txtPoints", "3", null, "Number of points must be an integer between 5 and 90")]
    [InlineData("txtPoints", "", null, "Please enter number of points for the graph.")]
    [InlineData("txtBandPeriod", "", "chkShowBand", "Bollinger period can not be blank.")]
    [InlineData("txtPeriodAvg1", "", "chkDisplayAvg1", "Average 1 period can not be blank.")]
    public void ABadEntryShowsItsMessageClearsTheFieldAndKeepsTheChart(string field, string text, string check, string message)
    {
        using (Form1 form = Start("ACME"))
        {
            // Kept so the test can check that a rejected entry leaves the same view object in
            // place.
            ManageScreenView before = View(Chart(form));
            if (check != null) Find<CheckBox>(Opts(form), check).Checked = true;
            Find<TextBox>(Opts(form), field).Text = text;
            // Dismissing returns message-box texts, so exactly one message and no other window is
            // expected.
            Assert.Equal(new[] { message }, Dismissing(() => Press(form, "btnRedraw")));
            Assert.Equal("", Find<TextBox>(Opts(form), field).Text);
            Assert.Same(before, View(Chart(form)));
        }
    }

    [Fact]
    public void TrendLinesComeFromClicksAndGoLastFirstOrAllAtOnce()
    {
        using (Form1 form = Start("ACME"))
        {
            ChartCtrl chart = Chart(form);
            ArrayList lines = Get<ArrayList>(chart, "_trendLines");
            // Visible bar i is position first + i in the stock's points, so bar 5 is CurPos − 34.
            int first = Manager.GetStock("ACME").CurPos - 39; // the default 40 daily bars
            Press(form, "buttonHorizontalLine");
            // A move before the click must draw a preview, which Move checks.
            Move(chart, BarX(chart, 10), 90);
            Click(chart, BarX(chart, 10), 100);
            Assert.False(chart.IsDrawingResitanceLine);
            // Kept as a price and drawn back at the clicked height: ScaleY's round trip.
            Assert.Equal(100, Get<PointF>(lines.Cast<HorizontalLine>().Single(), "_from").Y, 0.01);

            Press(form, "buttonDrawLine");
            Click(chart, BarX(chart, 5), 120);
            Move(chart, BarX(chart, 20), 80);
            Click(chart, BarX(chart, 5), 200); // the anchor's bar again: ignored
            Assert.Single(lines);
            Click(chart, BarX(chart, 20), 80);
            Assert.False(chart.IsDrawingLine);
            var line = Assert.IsType<TwoPointLine>(lines[1]);
            // The clicked bars 5 and 20 are stored as stock positions, not view indexes.
            Assert.Equal(new[] { first + 5, first + 20 }, new[] { Get<int>(line, "_pos1"), Get<int>(line, "_pos2") });
            // The line starts at its earlier bar, drawn back at that click's height of 120.
            Assert.Equal(120, Get<PointF>(line, "_from").Y, 0.01);
            Assert.Contains(Color.DarkGreen.ToArgb(), Pixels(chart));

            // Removing drops the most recently added line, so only the horizontal one is left.
            Press(form, "buttonRemoveLine");
            Assert.IsType<HorizontalLine>(lines.Cast<object>().Single());
            Press(form, "buttonClearAllLines");
            Assert.Empty(lines);
            Assert.DoesNotContain(Color.DarkGreen.ToArgb(), Pixels(chart));
        }
    }

    [Fact]
    public void ATwoPointLineKeepsItsBarAndPriceInANewView()
    {
        using (Form1 form = Start("ACME"))
        {
            ChartCtrl chart = Chart(form);
            Press(form, "buttonDrawLine");
            Click(chart, BarX(chart, 5), 120);
            Click(chart, BarX(chart, 20), 80);
            var line = (TwoPointLine)Get<ArrayList>(chart, "_trendLines")[0];
            Find<TextBox>(Opts(form), "txtPoints").Text = "80";
            Press(form, "btnRedraw");
            // Bar 5 of 40 is bar 45 of 80, on a new price scale.
            PointF from = Get<PointF>(line, "_from");
            // One pixel of slack covers rounding between BarX's int cast and the line's float x.
            Assert.InRange(from.X, BarX(chart, 45) - 1, BarX(chart, 45) + 1);
            Assert.Equal(Get<ScaleY>(View(chart), "_scaleY").GetY(Get<float>(line, "_price1")), from.Y, 0.01);
        }
    }

    [Fact]
    public void ClickingABarOpensAPriceWindowWithThatBarsValues()
    {
        using (Form1 form = Start("ACME"))
        {
            ChartCtrl chart = Chart(form);
            ArrayList windows = Get<ArrayList>(chart, "_priceInfoForms");
            Stock acme = Manager.GetStock("ACME");
            var bar = (StockPoint)acme.StockPoints[acme.CurPos - 2];
            Click(chart, chart.Width - 10, 50); // on the price scale: no bar
            Assert.Empty(windows);
            // Bar 37 of 40 is position first + 37, which is CurPos − 2, the bar read above.
            Click(chart, BarX(chart, 37), 50);
            // The price windows are closed even when an assert fails, so none outlive the test.
            try
            {
                var dialog = (PriceInfoDialog)windows.Cast<Form>().Single();
                Assert.True(dialog.Visible);
                Assert.Equal("Date: " + bar.date.ToShortDateString(), Find<Label>(dialog, "labelDate").Text);
                Assert.Equal("Close: " + bar.close.ToString("0.00"), Find<Label>(dialog, "labelClose").Text);
            }
            finally { foreach (Form w in windows) w.Close(); }
        }
    }

    [Fact]
    public void TheViewClampsAtTheBeginningOfHistory()
    {
        var points = new ArrayList(new object[10]);
        // Over ten empty entries, with arguments 3 and 5, the test expects a start of 0 and a
        // window of 4.
        Assert.Equal(new[] { 0, 4 }, new[] { CalcStartPos.GetStartPos(points, 3, 5), CalcStartPos.GetWindow(points, 3, 5) });
    }
}
