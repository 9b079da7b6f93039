using System;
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
            Assert.True(Ui.Get<bool>(Ui.Find<ChartCtrl>(form, "chartCtrl1"), "_isGraph"));
            Assert.Equal("Last: " + current.close.ToString("#.00"), Ui.Find<Label>(form, "lblLast").Text);
        }
    }
}
