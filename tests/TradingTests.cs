/*
 * Each test opens the main window with quote data for the named symbols and drives it through its
 * controls as a user would. It then checks the shared Manager state (stocks, balance, positions,
 * pending orders, history) alongside the window's labels and grids. Orders go through Submit,
 * which fills the order fields, clicks Submit and returns the status text. Clicking Next Day is
 * what fills pending orders and applies dividends and splits here; the clock test builds its own
 * two-bar stock to pin that sequence down.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Chart;
using StockLib;
using Xunit;

/// <summary>
/// Loading stocks, orders, the simulated clock, positions and open orders, through the main window.
/// </summary>
[Collection("Quotes")]
public class TradingTests
{
    [Fact]
    public void ChoosingASymbolLoadsItsHistoryAndDividendsAndChartsIt()
    {
        using (Form1 form = Ui.Start("ACME"))
        {
            Stock acme = Manager.GetStock("ACME");
            StockPoint current = (StockPoint)acme.StockPoints[acme.CurPos];
            Assert.Equal(Manager.StartDate, current.date);
            Assert.NotNull(acme.GetDivPoint(new DateTime(2026, 3, 4)));
            // _isGraph, a field of the chart control, must be set once the symbol has been chosen.
            Assert.True(Ui.Get<bool>(Ui.Find<ChartCtrl>(form, "chartCtrl1"), "_isGraph"));
            Assert.Equal("Last: " + current.close.ToString("#.00"), Ui.Find<Label>(form, "lblLast").Text);
            // An unknown symbol has no price, neither at first nor after a known one.
            GetPriceInfo info = new GetPriceInfo();
            // The third query checks that an unknown symbol still yields an empty string right
            // after a known one, not the previous close.
            Assert.Equal(new[] { "", current.close.ToString("#.00"), "" }, new[] { "NOSUCH", "ACME", "NOSUCH" }.Select(info.GetClosedFormat));
        }
    }

    [Fact]
    public void AnUnknownSymbolShowsTheErrorInTheLoadingWindow()
    {
        using (Form1 form = Ui.Start())
        {
            string error = null;
            // The symbol goes on the watch list with no stock behind it, so choosing it starts a
            // load that fails.
            Manager.Symbols.Add("NOSUCH");
            form.LoadSymbolListBox();
            Ui.Dismissing(() => Ui.Find<ListBox>(form, "lstSymbols").SelectedItem = "NOSUCH", dialog =>
            {
                TextBox results = Ui.Find<TextBox>(dialog, "txtResults");
                // Waits up to 50 × 100 ms, pumping messages, for the results box to appear before
                // reading its text.
                for (int i = 0; i < 50 && !results.Visible; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
                error = results.Text;
            });
            Assert.Equal("No Data returned from Yahoo", error);
            // A failed load leaves no stock registered under the symbol.
            Assert.Null(Manager.GetStock("NOSUCH"));
        }
    }

    [Fact]
    public void MarketOrdersFillAtTheCloseAndWrongOrdersAreRefused()
    {
        using (Form1 form = Ui.Start("ACME"))
        {
            // 100 × 67.81 = 6781 is paid at the current close, plus one fee.
            Assert.Equal("Bought 100 shares of ACME at 67.81", Submit(form, OrderAction.Buy, OrderType.Market, 100));
            float cash = 100000f - 6781f - Manager.Fee;
            Assert.Equal(cash, Manager.Balance.BalanceGet, 2);
            // Each refused order must leave cash, orders and position untouched, as checked after
            // the last one: 101 exceeds the 100 held, no short exists to cover, and 2000 × 67.81 =
            // 135,620 exceeds the cash left.
            Assert.Equal("Order Failed: Not Enough Shares To Sell", Submit(form, OrderAction.Sell, OrderType.Market, 101));
            Assert.Equal("Order Failed: Not Enough Shares Sold Short To Cover", Submit(form, OrderAction.BuyToCover, OrderType.Market, 1));
            Assert.Equal("Order Failed: Insufficient Funds To Buy Shares", Submit(form, OrderAction.Buy, OrderType.Market, 2000));
            // Orders that would fill at once are refused: a buy limit above the close, a buy stop
            // below it and a short-sale stop above it.
            Assert.Equal("Order Failed: current price is below limit price; use a market order instead", Submit(form, OrderAction.Buy, OrderType.Limit, 1, 70f));
            Assert.Equal("Order Failed: current price is above stop price; use a market order instead", Submit(form, OrderAction.Buy, OrderType.Stop, 1, 60f));
            Assert.Equal("Order Failed: current price is below stop price; use a market order instead", Submit(form, OrderAction.SellShort, OrderType.Stop, 1, 70f));
            Assert.Equal(cash, Manager.Balance.BalanceGet, 2);
            Assert.Empty(Manager.Orders);
            Assert.Equal(100, Manager.Positions.GetPosition("ACME", OrderAction.Buy).Shares);
        }
    }

    [Fact]
    public void NextDayFillsPendingOrdersAndAppliesDividendsAndSplits()
    {
        using (Form1 form = Ui.Start("BOLT", "ACME"))
        {
            Submit(form, OrderAction.Buy, OrderType.Market, 100);
            // Both stay pending rather than filling: the buy stop at 69 and the sell limit at 69.5
            // are above the 67.81 close.
            Assert.Equal("Order Submitted", Submit(form, OrderAction.Buy, OrderType.Stop, 50, 69f));
            Assert.Equal("Order Submitted", Submit(form, OrderAction.Sell, OrderType.Limit, 100, 69.5f));
            // Selecting BOLT makes the next Submit trade BOLT; its market order fills at once, so
            // only the two ACME orders remain pending.
            Ui.Find<ListBox>(form, "lstSymbols").SelectedItem = "BOLT";
            Submit(form, OrderAction.Buy, OrderType.Market, 100);
            Assert.Equal(2, Manager.Orders.Count);

            Button nextDay = Ui.Find<Button>(form, "btnNextDay");
            // One day fills both pending orders: the 100 held are sold at 69.5 and 50 are bought
            // at 69, leaving 50.
            nextDay.PerformClick();
            Assert.Empty(Manager.Orders);
            Assert.Equal(50, Manager.Positions.GetPosition("ACME", OrderAction.Buy).Shares);
            nextDay.PerformClick();
            nextDay.PerformClick();
            Assert.Equal(200, Manager.Positions.GetPosition("BOLT", OrderAction.Buy).Shares);
            // Start with 100000, subtract 6781 for 100 ACME and 10424 for 100 BOLT, add 6950 for
            // 100 sold at 69.5, subtract 3450 for 50 bought at 69, add a 0.25 dividend on 50
            // shares, and subtract four fees for four fills; compared to one decimal.
            double cash = 100000 - 6781 - 10424 + 6950 - 3450 + 0.25 * 50 - 4 * Manager.Fee;
            Assert.Equal(cash, Manager.Balance.BalanceGet, 1);
            Assert.Equal(6, Manager.History.Records.Count);

            DataTable positions = (DataTable)Ui.Find<DataGridView>(form, "gridPositions").DataSource;
            // Rows are compared as "symbol qty" strings, sorted so grid order doesn't matter.
            Assert.Equal(new[] { "ACME 50", "BOLT 200" }, positions.Rows.Cast<DataRow>().Select(r => r["Symbol"] + " " + r["Qty"]).OrderBy(r => r));
            Assert.Equal("Date: " + new DateTime(2026, 3, 5).ToShortDateString(), Ui.Find<Label>(form, "lblDate").Text);
            Assert.Equal("Balance: " + Manager.Balance.GetBalanceFormat(), Ui.Find<Label>(form, "lblBalance").Text);
            Assert.Equal("Net Worth: " + Manager.Balance.GetNetWorthFormat(), Ui.Find<Label>(form, "lblNetWorth").Text);

            // A buy limit that the cash can't pay for fails when it would fill and changes nothing.
            Assert.Equal("Order Submitted", Submit(form, OrderAction.Buy, OrderType.Limit, 5000, 53.2f));
            // 5000 × 53.2 = 266,000 is far beyond the cash; the order is still the single pending
            // one afterwards.
            float before = Manager.Balance.BalanceGet;
            nextDay.PerformClick();
            Assert.Equal(before, Manager.Balance.BalanceGet);
            Assert.Equal(200, Manager.Positions.GetPosition("BOLT", OrderAction.Buy).Shares);
            Assert.Single(Manager.Orders);
        }
    }

    [Fact]
    public void CancellingAnOpenOrderRemovesIt()
    {
        using (Form1 form = Ui.Start("ACME"))
        {
            Ui.Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
            // Four buy stops, all above the 67.81 close, so each stays pending; the last one, 68,
            // has the lowest price.
            foreach (float stop in new[] { 69f, 69.5f, 70f, 68f })
                Submit(form, OrderAction.Buy, OrderType.Stop, 10, stop);
            ctrlOpenOrders openOrders = Ui.Find<ctrlOpenOrders>(form, "ctrlOpenOrders1");
            DataGrid grid = Ui.Get<DataGrid>(openOrders, "dataGrid1");
            Button cancel = Ui.Get<Button>(openOrders, "btnCancel");
            // The Cancel button's bounds, moved into the parent's coordinates by the control's
            // location, must lie inside the parent's client area.
            Rectangle shown = cancel.Bounds;
            shown.Offset(openOrders.Location);
            Assert.True(openOrders.Parent.ClientRectangle.Contains(shown), "Cancel Order is cut off");

            // Sorted by price, as a click on its header does, the first row is the last order.
            ((DataView)grid.DataSource).Sort = "Price";
            Rectangle top = grid.GetCellBounds(0, 0);
            // A left press and release 2 px inside the top-left cell make that row the grid's
            // current row.
            Ui.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, top.X + 2, top.Y + 2, 0));
            Ui.Call(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, top.X + 2, top.Y + 2, 0));
            Assert.Equal(68f, (float)((DataView)grid.DataSource)[grid.CurrentRowIndex]["Price"]);
            cancel.PerformClick();
            // Cancel removed the current row's order, 68; the others keep their submission order.
            Assert.Equal(new[] { 69f, 69.5f, 70f }, Manager.Orders.Cast<Order>().Select(o => o.PriceGet));
            Assert.Equal(3, ((DataView)grid.DataSource).Count);

            // Click the last row, cancel it, then right-click the first.
            Rectangle last = grid.GetCellBounds(2, 0), first = grid.GetCellBounds(0, 0);
            Ui.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, last.X + 2, last.Y + 2, 0));
            Ui.Call(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, last.X + 2, last.Y + 2, 0));
            cancel.PerformClick();
            Assert.Equal(new[] { 69f, 69.5f }, Manager.Orders.Cast<Order>().Select(o => o.PriceGet));
            // A right press with no release; the two cancels that follow must still remove both
            // remaining orders.
            Ui.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, first.X + 2, first.Y + 2, 0));

            cancel.PerformClick();
            cancel.PerformClick();
            Assert.Empty(Manager.Orders);
            Assert.Equal(0, ((DataView)grid.DataSource).Count);
            // A further Cancel with no orders left must not throw.
            cancel.PerformClick();
        }
    }

    [Fact]
    public void LongAndShortSidesAreSeparatePositions()
    {
        using (Form1 form = Ui.Start("ACME"))
        {
            Submit(form, OrderAction.Buy, OrderType.Market, 10);
            Assert.Equal("Sold Short 5 shares of ACME at 67.81", Submit(form, OrderAction.SellShort, OrderType.Market, 5));
            // The short side is reported with negative shares; BuyToCover and SellShort look up
            // that side, Buy and Sell the long one.
            Assert.Equal(-5, Manager.Positions.GetPosition("ACME", OrderAction.BuyToCover).Shares);
            Assert.Equal("Bought to Cover 5 shares of ACME at 67.81", Submit(form, OrderAction.BuyToCover, OrderType.Market, 5));
            Assert.Null(Manager.Positions.GetPosition("ACME", OrderAction.SellShort));
            Assert.Equal(10, Manager.Positions.GetPosition("ACME", OrderAction.Sell).Shares);

            // Adding more shares than held on a later day averages the two prices.
            Ui.Find<Button>(form, "btnNextDay").PerformClick();
            Stock acme = Manager.GetStock("ACME");
            float close = ((StockPoint)acme.StockPoints[acme.CurPos]).close;
            Submit(form, OrderAction.Buy, OrderType.Market, 20);
            // Weighted average: (10 × 67.81 + 20 × close) / 30, to three decimals.
            Assert.Equal((10 * 67.81f + 20 * close) / 30, Manager.Positions.GetPosition("ACME", OrderAction.Buy).AvgPrice, 3);
        }
    }

    [Fact]
    public void TheClockSkipsWeekendsAndADayWithoutDataIsNotProcessedTwice()
    {
        // One trading day from a Friday lands on the following Monday.
        IncrStocks clock = new IncrStocks(new DateTime(2026, 3, 6));
        clock.IncrementDate(new DAY(1));
        Assert.Equal(new DateTime(2026, 3, 9), clock.CurrentDate);

        using (Form1 form = Ui.Start())
        {
            var points = new ArrayList();
            // A dividend and a 2-for-1 split on the same day.
            foreach (int day in new[] { 2, 3 })
                points.Add(new StockPoint { date = new DateTime(2026, 3, day), open = 10, high = 10, low = 10, close = 10f / (day - 1), adjClose = 10, volume = 1, Pos = points.Count });
            var dividends = new Hashtable { { new DateTime(2026, 3, 3), new DivPoint(new DateTime(2026, 3, 3), 1f) } };
            Manager.Stocks.Add("TEST", new Stock("TEST", points, dividends));
            Manager.Symbols.Add("TEST");
            form.LoadSymbolListBox();
            Ui.Find<ListBox>(form, "lstSymbols").SelectedItem = "TEST";
            // 10 shares at the close of 10 cost 100 plus a fee.
            Submit(form, OrderAction.Buy, OrderType.Market, 10);
            Button nextDay = Ui.Find<Button>(form, "btnNextDay");
            nextDay.PerformClick();
            float cash = Manager.Balance.BalanceGet;
            // The dividend of 1 is paid on the 10 shares held before the split (+10), and the
            // split doubles them to 20.
            Assert.Equal(100000f - 100f - Manager.Fee + 10f, cash, 2);
            Position position = Manager.Positions.GetPosition("TEST", OrderAction.Buy);
            Assert.Equal(20, position.Shares);
            // A second click moves past the last bar; the day with the dividend and split must not
            // be applied again.
            nextDay.PerformClick();
            // Nor is it processed again on the same day of a later month.
            SplitsAdjust.AdjustPositions(new DateTime(2026, 4, 3));
            Assert.Equal(cash, Manager.Balance.BalanceGet);
            Assert.Equal(20, position.Shares);

            // A day order dated after the stock's current bar is dropped, not filled.
            Assert.Equal("Order Submitted", Submit(form, OrderAction.Buy, OrderType.Stop, 1, 5f));
            // Moving the current bar back puts the order's date after it, so processing drops the
            // order.
            Manager.GetStock("TEST").CurPos = 0;
            new ProcessOrders().Process();
            Assert.Empty(Manager.Orders);
            Assert.Equal(new object[] { cash, 20 }, new object[] { Manager.Balance.BalanceGet, position.Shares });
        }
    }

    /// <summary>
    /// Sets action, type, shares and price on the form, clicks Submit and returns the status label;
    /// the price defaults to 0 for market orders.
    /// </summary>
    private static string Submit(Form1 form, OrderAction action, OrderType type, int shares, float price = 0)
    {
        Ui.Find<ComboBox>(form, "cmbAction").SelectedItem = action;
        Ui.Find<ComboBox>(form, "cmbType").SelectedItem = type;
        Ui.Find<TextBox>(form, "txtShares").Text = shares.ToString();
        Ui.Find<TextBox>(form, "txtPrice").Text = price.ToString();
        Ui.Find<Button>(form, "btnSubmit").PerformClick();
        return Ui.Find<Label>(form, "lblStatus").Text;
    }
}
