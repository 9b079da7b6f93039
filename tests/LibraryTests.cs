/*
 * Checks the stock library without the user interface: indicators on short price series, weekly
 * and monthly bars, CSV line parsing, dividend lookup, file reading and writing in a temporary
 * folder, and downloads from a quote server process. The hand-worked expected values pin down the
 * library's conventions. These include −1 or null where history is too short, bars labelled by the
 * first day of their week or month, and header lines leaving a point at its defaults.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using InputOutputLib;
using StockLib;
using Xunit;

public class StockLibTests
{
    internal static StockPoint P(string date, float o, float h, float l, float c, float v)
    {
        return new StockPoint { date = DateTime.Parse(date), open = o, high = h, low = l, close = c, volume = v };
    }

    private static ArrayList Closes(params float[] closes)
    {
        // Every price is set to the close and all share one date, since only closes matter to the
        // indicators.
        return new ArrayList(closes.Select((c, i) => P("2025-01-01", c, c, c, c, 1)).ToArray());
    }

    private static string[] Bars(ArrayList bars)
    {
        // Renders each bar as one line of date and five numbers, so whole bar lists compare in one
        // assert; 12.5 prints as "12.5".
        return bars.Cast<StockPoint>()
            .Select(b => $"{b.date:yyyy-MM-dd} {b.open} {b.high} {b.low} {b.close} {b.volume}").ToArray();
    }

    [Fact]
    public void IndicatorsGiveMinusOneOrNullWithoutEnoughHistory()
    {
        var points = Closes(10, 11, 13, 12, 14, 15);
        var root = new Root();
        // The closes change by +1, +2, −1, +2, +1. The expected values match 100 × gains / (gains
        // + losses) over three changes: 75 for +1, +2, −1 (3 of 4) and 80 for +2, −1, +2 (4 of 5).
        Assert.Equal(new[] { -1f, 75f, 80f }, root.RSI(points, 3, 3, 2).Cast<float>());
        Assert.Equal(new[] { 80f, 75f }, root.RSI(points, 3, 5, 4).Cast<float>());
        // 100 is that ratio with no loss among the changes.
        Assert.Equal(new[] { 100f }, root.RSI(points, 2, 1, 2).Cast<float>());

        var avg = root.RunningAvg(points, 1, 2, 6).Cast<float>().ToArray();
        // The averages are means of three closes centred on the index. Index 1 averages 10, 11 and
        // 13 to 34/3, and index 2 averages 11, 13 and 12 to 12. Indexes 0 and 5 lack a neighbour
        // and give −1.
        Assert.Equal(new[] { -1f, -1f }, new[] { avg[0], avg[5] });
        Assert.Equal(34f / 3, avg[1], 4);
        Assert.Equal(12f, avg[2], 4);

        var bands = root.BollingerBandPoints(points, 1, 2, 2, 2f);
        Assert.Null(bands[0]);
        var band = (BollingerBandPoint)bands[1];
        // The deviation is taken over the same three closes as the mean.
        double sd = Math.Sqrt((Math.Pow(34.0 / 3 - 10, 2) + Math.Pow(34.0 / 3 - 11, 2) + Math.Pow(34.0 / 3 - 13, 2)) / 2);
        // The bands sit two sample deviations, with divisor n − 1 = 2, either side of the mean.
        Assert.Equal(34.0 / 3, band.Mean, 4);
        Assert.Equal(34.0 / 3 + 2 * sd, band.UpperBand, 4);
        Assert.Equal(34.0 / 3 - 2 * sd, band.LowerBand, 4);
    }

    [Fact]
    public void WeekAndMonthBarsSpanTheirPeriod()
    {
        // The first three days fall in one Monday-started week and the fourth in the next. A week
        // bar takes the first open, highest high, lowest low, last close and summed volume: 10,
        // 15, 8, 14 and 100 + 200 + 300 = 600.
        var days = new ArrayList
        {
            P("2025-03-31", 10, 12, 9, 11, 100), P("2025-04-01", 11, 13, 10, 12, 200),
            P("2025-04-02", 12, 15, 8, 14, 300), P("2025-04-07", 14, 16, 13, 15, 400)
        };
        var converter = new StockDataConverter(days);
        Assert.Equal(new[] { "2025-03-31 10 15 8 14 600", "2025-04-07 14 16 13 15 400" }, Bars(converter.GetWeekData(3)));
        // An end index of 1 keeps only the first two days: high 13, low 9, close 12, volume 300.
        Assert.Equal(new[] { "2025-03-31 10 13 9 12 300" }, Bars(converter.GetWeekData(1)));
        // The first day forms its own month, labelled with the month's first day. The other three
        // days merge with volume 200 + 300 + 400 = 900 and close 15.
        Assert.Equal(new[] { "2025-03-01 10 12 9 11 100", "2025-04-01 11 16 8 15 900" }, Bars(converter.GetMonthData(3)));

        var dear = new ArrayList { P("2026-03-02", 1500, 1512, 1490, 1500, 1), P("2026-03-03", 1500, 1510, 1495, 1505, 1) };
        // Four-digit prices aggregate the same way: highest 1512, lowest 1490, last close 1505,
        // volume 2.
        Assert.Equal(new[] { "2026-03-02 1500 1512 1490 1505 2" }, Bars(new StockDataConverter(dear).GetWeekData(1)));

        // Under a day-first culture too, and weeks that start on a Saturday or a Sunday (Sunday
        // belongs to the next Monday's week); on a thread of its own, since the faults made them
        // loop forever.
        var weekend = new ArrayList { P("2025-04-05", 1, 2, 1, 2, 1), P("2025-04-06", 2, 3, 2, 3, 1), P("2025-04-07", 3, 4, 3, 4, 1) };
        ArrayList months = null, weeks = null;
        var thread = new Thread(() =>
        {
            // A day-first culture, under which month-first date text would parse differently.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            months = converter.GetMonthData(3);
            weeks = new StockDataConverter(weekend).GetWeekData(2);
        }) { IsBackground = true };
        thread.Start();
        // The timeout turns a hang into a failure, and the background flag keeps a stuck thread
        // from holding the test process open.
        Assert.True(thread.Join(TimeSpan.FromSeconds(10)), "GetMonthData under en-GB or GetWeekData over a weekend did not return");
        Assert.Equal(new[] { "2025-03-01 10 12 9 11 100", "2025-04-01 11 16 8 15 900" }, Bars(months));
        // The Saturday bar is labelled with the Monday before it, while the Sunday and Monday bars
        // merge under that Monday: open 2, high 4, close 4, volume 2.
        Assert.Equal(new[] { "2025-03-31 1 2 1 2 1", "2025-04-07 2 4 2 4 2" }, Bars(weeks));
    }

    [Fact]
    public void StockPointParsesTimeDateLine()
    {
        var sp = new StockPoint();
        // The line is time, date, open, high, low, close and volume; the time is folded into the
        // point's date.
        sp.setValues("09:30,2025-01-02,1.5,2,1,1.75,300");
        Assert.Equal(new DateTime(2025, 1, 2, 9, 30, 0), sp.date);
        Assert.Equal("2025-01-02 1.5 2 1 1.75 300", Bars(new ArrayList { sp })[0]);
    }

    [Theory]
    [InlineData("2025-01-02,1.5,2,1,1.75,300,1.7", 1.7f)]
    [InlineData("2025-01-02,1.5,2,1,1.75,300", -1f)]
    public void YahooPointHasAdjCloseOnlyFromSeventhColumn(string line, float adjClose)
    {
        var sp = new StockPointYahoo();
        sp.setValues(line);
        Assert.Equal("2025-01-02 1.5 2 1 1.75 300", Bars(new ArrayList { sp })[0]);
        // adjClose is −1 when the line has no seventh column.
        Assert.Equal(adjClose, sp.adjClose);
    }

    [Theory]
    [InlineData(false, "TIME,DATE,OPEN,HIGH,LOW,CLOSE,VOLUME")]
    [InlineData(true, "Date,Open,High,Low,Close,Volume,Adj Close")]
    public void HeaderLinesLeaveThePointUnset(bool yahoo, string line)
    {
        StockPoint sp = yahoo ? new StockPointYahoo() : new StockPoint();
        sp.setValues(line);
        // A header line parses as nothing, leaving the default date and zero prices.
        Assert.Equal("0001-01-01 0 0 0 0 0", Bars(new ArrayList { sp })[0]);
    }

    [Fact]
    public void DividendsAreFoundByExactDate()
    {
        var div = new DivPoint("2026-03-04,0.25");
        Assert.Equal(0.25f, div.Dividend);
        // A line with a date alone gives a dividend of 0.
        Assert.Equal(0f, new DivPoint("2026-03-04").Dividend);
        var stock = new Stock("ACME", new ArrayList(), new Hashtable { { div.Date, div } });
        Assert.Same(div, stock.GetDivPoint(new DateTime(2026, 3, 4)));
        // Dividends are looked up by exact DateTime key, so the same day with a time of day
        // misses.
        Assert.Null(stock.GetDivPoint(new DateTime(2026, 3, 4, 9, 30, 0)));
    }
}

/// <summary>
/// Each test gets a fresh temporary folder holding one quote file. Dispose removes the CSV outputs
/// from both that folder and the working directory, then the folder itself.
/// </summary>
public class FileTests : IDisposable
{
    // Writer joins directory and file with "\\": with MONO_IOMAP=all Mono maps it to "/", without
    // it the backslash stays in the name; reading back through the same joined name works both ways.
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "vt-" + Guid.NewGuid().ToString("N"));

    public FileTests()
    {
        Directory.CreateDirectory(_dir);
        // The file has a header, a line with zero open, and bars newest first.
        File.WriteAllText(Path.Combine(_dir, "WFTEST.txt"), "Date,Open,High,Low,Close,Volume,Adj Close\n"
            + "2025-01-03,12,13,11,12.5,200,12.5\n2025-01-02,0,0,0,0,0,0\n2025-01-01,10,11,9,10.5,100,10.5\n");
    }

    public void Dispose()
    {
        File.Delete(_dir + "\\WFTEST.csv");
        File.Delete(Directory.GetCurrentDirectory() + "\\WFTEST.csv");
        Directory.Delete(_dir, true);
    }

    private static string[] Dates(ArrayList points)
    {
        return points.Cast<StockPoint>().Select(p => p.date.ToString("yyyy-MM-dd")).ToArray();
    }

    [Fact]
    public void FilesAreReadWithoutHeaderAndZeroOpenLines()
    {
        // A missing file gives an empty stock, and the header and zero-open lines are dropped.
        // StockData keeps the file's newest-first order.
        var data = new StockData(DateTime.Today, new ArrayList { "WFTEST", "NONE" }, "d").LoadFromFiles(_dir + "/");
        Assert.Equal(new[] { "2025-01-03", "2025-01-01" }, Dates(((Stock)data["WFTEST"]).StockPoints));
        Assert.Empty(((Stock)data["NONE"]).StockPoints);

        var points = new ArrayList();
        new ReaderYahoo { Directory = _dir + "/" }.ReadInput("WFTEST", new StockPointYahoo(), points);
        // ReaderYahoo returns the same two bars oldest first.
        Assert.Equal(new[] { "2025-01-01", "2025-01-03" }, Dates(points));
    }

    [Fact]
    public void WriterAndWriteFilesWriteOneCsvPerSymbol()
    {
        var sp = StockLibTests.P("2025-01-03", 12, 13, 11, 12.5f, 200);
        new Writer(_dir).WriteFile(new ArrayList { sp }, "WFTEST");
        // The header has spaces after the commas, and the date is written with ToShortDateString,
        // so its text follows the current culture.
        Assert.Equal(new[] { "date, open, high, low, close, volume", sp.date.ToShortDateString() + ",12,13,11,12.5,200" },
            File.ReadAllLines(_dir + "\\WFTEST.csv"));

        var data = new StockData(DateTime.Today, new ArrayList { "WFTEST" }, "d");
        data.LoadFromFiles(_dir + "/");
        data.WriteFiles();
        // WriteFiles writes to the working directory: a header plus the two kept bars makes three
        // lines.
        Assert.Equal(3, File.ReadAllLines(Directory.GetCurrentDirectory() + "\\WFTEST.csv").Length);
    }
}

/// <summary>
/// Starts the quote server script once for the Quotes collection and stops it when the collection
/// is disposed.
/// </summary>
public sealed class QuoteServer : IDisposable
{
    // Port 18080 is the one tests/App.config names as the proxy for the library's requests.
    private readonly StandIn _standIn = new StandIn("stubs/quote-server/server.py 18080", 18080);
    public void Dispose() { _standIn.Dispose(); }
}

[Collection("Quotes")]
public class DownloadTests
{
    private static readonly DateTime Start = new DateTime(2026, 3, 2);

    [Fact]
    public void QuotesAndDividendsComeOldestFirst()
    {
        var rfn = new ReaderFromNet();
        var points = new ArrayList();
        // Dates go in as MM/dd/yy text, and "OK" means success. Five daily bars come back oldest
        // first, positions are zero-based so the fifth has Pos 4, and close and adjClose differ on
        // the first bar.
        Assert.Equal("OK", rfn.LoadFromYahoo(points, "ACME", "03/02/26", "03/06/26", "d"));
        var first = (StockPoint)points[0];
        Assert.Equal(new object[] { 5, Start, 67.81f, 66.84f, 4 },
            new object[] { points.Count, first.date, first.close, first.adjClose, ((StockPoint)points[4]).Pos });

        points.Clear();
        Assert.Equal("OK", rfn.LoadFromYahoo(points, "BOLT", "02/23/26", "03/13/26", "W"));
        // Weekly frequency gives one bar per week, dated a week apart around Start.
        Assert.Equal(new[] { Start.AddDays(-7), Start, Start.AddDays(7) }, points.Cast<StockPoint>().Select(p => p.date));

        var divs = new Hashtable();
        Assert.Equal("OK", rfn.LoadDividendFromYahoo(divs, "ACME", "01/01/26", "12/14/26", "d"));
        Assert.Equal(4, divs.Count);
        // Dividends are keyed by date, four fall in the range, and the one on Start's Wednesday
        // pays 0.25.
        Assert.Equal(0.25f, ((DivPoint)divs[Start.AddDays(2)]).Dividend);
    }

    [Theory]
    [InlineData("x", "03/02/26", "Quote frequency must be d (daily) w (weekly) or m (monthly)")]
    [InlineData("d", "3/2/26", "Dates must be in format: MM/dd/yy")]
    public void BadArgumentsAreReported(string freq, string startDate, string message)
    {
        var rfn = new ReaderFromNet();
        var points = new ArrayList();
        Assert.Equal(message, rfn.LoadFromYahoo(points, "ACME", startDate, "03/06/26", freq));
        Assert.Equal(message, rfn.LoadDividendFromYahoo(new Hashtable(), "ACME", startDate, "03/06/26", freq));
        // Both methods report the same message for a bad argument, and no points are added.
        Assert.Empty(points);
    }

    [Fact]
    public void StockDataLoadsFrom200DaysBeforeStart()
    {
        var data = new StockData(Start, new ArrayList { "ACME", "BOLT", "CRUX" }, "d").LoadFromYahoo();
        var acme = (Stock)data["ACME"];
        // The first bar is exactly 200 calendar days before Start.
        Assert.Equal(new DateTime(2025, 8, 14), ((StockPoint)acme.StockPoints[0]).date);
        Assert.Equal(0.25f, acme.GetDivPoint(Start.AddDays(2)).Dividend);
        Assert.Empty(((Stock)data["BOLT"]).DivPoints);

        var bolt = ((Stock)data["BOLT"]).StockPoints.Cast<StockPoint>().ToList();
        int i = bolt.FindIndex(p => p.date == Start.AddDays(3));
        StockPoint prev = bolt[i - 1], cur = bolt[i];
        // Across that day, the raw closes move more than 10% differently from the adjusted ones,
        // so the adjusted series differs from the raw one there.
        Assert.True(prev.close / cur.close / (prev.adjClose / cur.adjClose) > 1.1f);

        // A symbol that fails to load ends the load instead of giving an empty stock.
        Assert.Equal("No Data returned from Yahoo", Assert.Throws<Exception>(() => new StockData(Start, new ArrayList { "ACME", "NOPE" }, "d").LoadFromYahoo()).Message);
    }

    [Fact]
    public void SingleStockLoads()
    {
        var stock = new StockData(Start, new ArrayList(), "d").LoadSingleStockFromYahoo("CRUX");
        // Over 100 bars means the load starts well before Start.
        Assert.True(stock.StockPoints.Count > 100);
        Assert.Empty(stock.DivPoints);
    }

    [Theory]
    [InlineData("NOPE", "2026-03-02", "No Data returned from Yahoo")]
    [InlineData("ACME", "2024-12-01", "Data for stock does not go back far enough")]
    public void SingleStockErrors(string symbol, string start, string message)
    {
        var data = new StockData(DateTime.Parse(start), new ArrayList(), "d");
        // A failed single-stock load throws a plain Exception whose message names the cause.
        Assert.Equal(message, Assert.Throws<Exception>(() => data.LoadSingleStockFromYahoo(symbol)).Message);
    }
}
