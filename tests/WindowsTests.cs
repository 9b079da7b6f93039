/*
 * Each test opens the main window, then one of its secondary windows, either directly or through a
 * menu handler. It drives that window through its controls and checks both the window and the
 * shared Manager state. Message boxes and child windows are handled by Ui.Dismissing, whose result
 * the tests compare, sometimes with a callback that reads the window before it goes. Dispose fails
 * the test if any form is still visible afterwards.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Chart;
using Xunit;

/// <summary>
/// The main window's other windows: watch list, history, unlock and payment.
/// </summary>
[Collection("Quotes")]
public class WindowsTests : IDisposable
{
    public void Dispose()
    {
        Assert.Empty(Application.OpenForms.Cast<Form>().Where(form => form.Visible));
    }

    private static void Click(Control root, string button)
    {
        Ui.Find<Button>(root, button).PerformClick();
    }

    private static Color ColorOf(RichTextBox box, string text)
    {
        // Selects the first occurrence of the text and returns the colour the box reports for that
        // selection.
        box.Select(box.Text.IndexOf(text, StringComparison.Ordinal), text.Length);
        return box.SelectionColor;
    }

    [Fact]
    public void WatchListAddsNormalisedSymbolsRefusesDuplicatesAndRemovesTheSelectedOne()
    {
        using (Form1 form = Ui.Start())
        using (ManageStocks stocks = new ManageStocks())
        {
            stocks.Owner = form;
            stocks.Show();
            ListBox main = Ui.Find<ListBox>(form, "lstSymbols");
            TextBox entry = Ui.Find<TextBox>(stocks, "txtAddStock");

            // Spaces are trimmed and the symbol upper-cased; the entry box is cleared afterwards.
            entry.Text = " dyna ";
            Click(stocks, "btnAddStock");
            Assert.Contains("DYNA", main.Items.Cast<string>());
            Assert.Equal("", entry.Text);

            entry.Text = "acme";
            // Lower-case acme matches the existing ACME, so a message appears and the list keeps
            // its four symbols in order.
            Assert.Equal(new[] { "Symbol alread exists" }, Ui.Dismissing(() => Click(stocks, "btnAddStock")));
            Assert.Equal(new[] { "ACME", "BOLT", "CRUX", "DYNA" }, main.Items.Cast<string>());

            // Removal goes by the selection in the window's own list and updates both the main
            // list and Manager.Symbols.
            Ui.Find<ListBox>(stocks, "lstStocks").SelectedItem = "BOLT";
            Click(stocks, "btnRemove");
            Assert.Equal(new[] { "ACME", "CRUX", "DYNA" }, main.Items.Cast<string>());
            Assert.Equal(new[] { "ACME", "CRUX", "DYNA" }, Manager.Symbols.Cast<string>());

            Ui.Find<ListBox>(stocks, "lstStocks").SelectedItem = "DYNA";
            // Removing DYNA shows no dialog at all.
            Assert.Empty(Ui.Dismissing(() => Click(stocks, "btnRemove")));
            Assert.Equal(new[] { "ACME", "CRUX" }, main.Items.Cast<string>());
            Assert.Equal(new[] { "ACME", "CRUX" }, Manager.Symbols.Cast<string>());
        }
    }

    [Fact]
    public void ADividendIsLoggedGreenAndASplitRedInTheHistoryBoxAndWindow()
    {
        using (Form1 form = Ui.Start("ACME", "BOLT"))
        {
            // Buys 10 of each with the action and type the form starts with; the log line below
            // shows a buy at 67.81.
            foreach (string symbol in new[] { "ACME", "BOLT" })
            {
                Ui.Find<ListBox>(form, "lstSymbols").SelectedItem = symbol;
                Ui.Find<TextBox>(form, "txtShares").Text = "10";
                Click(form, "btnSubmit");
            }
            // Clicks Next Day until the clock reaches the day the dividend and split are logged,
            // at most ten times.
            for (int i = 0; i < 10 && Manager.IncrStocks.CurrentDate < new DateTime(2026, 3, 5); i++)
                Click(form, "btnNextDay");

            const string dividend = "DIVIDEND-Symbol ACME", split = "STOCK SPLIT-Symbol BOLT";
            RichTextBox box = Ui.Find<RichTextBox>(Ui.Find<ctrlHistory>(form, "ctrlHistory1"), "txtHistory");
            Assert.Equal(Color.Green.ToArgb(), ColorOf(box, dividend).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), ColorOf(box, split).ToArgb());
            DateTime start = Manager.StartDate;
            string bought = start.ToShortDateString() + " " + start.ToShortTimeString() + " <Bought 10 shares of ACME at 67.81>";
            Assert.Contains(bought, box.Text);
            // Trade lines carry the date, the short time and the status text in angle brackets, in
            // black.
            Assert.Equal(Color.Black.ToArgb(), ColorOf(box, bought).ToArgb());

            Color windowDividend = Color.Empty, windowSplit = Color.Empty;
            // The menu handler opens the history window; the callback reads its colours before it
            // is dismissed.
            Assert.Equal(new[] { "FormHistory" }, Ui.Dismissing(
                () => Ui.Call(form, "menuHistory_Click", form, EventArgs.Empty),
                window =>
                {
                    RichTextBox text = Ui.Find<RichTextBox>(window, "txtHistory");
                    windowDividend = ColorOf(text, dividend);
                    windowSplit = ColorOf(text, split);
                }));
            Assert.Equal(Color.Green.ToArgb(), windowDividend.ToArgb());
            Assert.Equal(Color.Red.ToArgb(), windowSplit.ToArgb());
        }
    }

    [Fact]
    public void UnlockFlagsEmptyFieldsThenLeadsOnButTheLicenceServerRefuses()
    {
        using (Form1 form = Ui.Start())
        using (FormUnlockDemo unlock = new FormUnlockDemo())
        {
            unlock.Show(form);
            Ui.Find<TextBox>(unlock, "textBoxFirstName").Text = "Ann";
            Ui.Find<TextBox>(unlock, "textBoxEmail").Text = "ann@example.com";
            // With only first name and e-mail set, those two error labels stay hidden and the
            // other five show; the form stays on its first panel.
            Click(unlock, "buttonNext");
            Assert.False(Ui.Find<Label>(unlock, "labelErrorFirstName").Visible);
            Assert.False(Ui.Find<Label>(unlock, "labelErrorEmail").Visible);
            foreach (string field in new[] { "LastName", "Address", "City", "State", "ZipCode" })
                Assert.True(Ui.Find<Label>(unlock, "labelError" + field).Visible, field);
            Assert.False(Ui.Find<Panel>(unlock, "panelUnlockProgram").Visible);

            // The text box for the address is named StreetAddress, unlike its error label.
            foreach (string field in new[] { "LastName", "StreetAddress", "City", "State", "ZipCode" })
                Ui.Find<TextBox>(unlock, "textBox" + field).Text = "x";
            Click(unlock, "buttonNext");
            Assert.True(Ui.Find<Panel>(unlock, "panelUnlockProgram").Visible);
            Assert.False(Ui.Find<Panel>(unlock, "panelRegistrationInfo").Visible);

            Ui.Find<CheckBox>(unlock, "checkBox1").Checked = true;
            // The licence server refuses, yet no dialog appears; features stay disabled and
            // Register stays in the menu.
            Assert.Empty(Ui.Dismissing(() => Click(unlock, "buttonUnlockProgram")));
            Assert.False(Manager.IsFeaturesEnabled);
            Assert.True(Ui.Get<MenuItem>(form, "menuRegister").Visible);
        }
    }

    [Fact]
    public void PayNowOpensTheBrowserAtThePaymentAddressAndLeavesTheProgramUnpaid()
    {
        using (Form1 form = Ui.Start())
        using (FormPayPalOld pay = new FormPayPalOld())
        {
            // Cleared first, so the true checked below shows the pay form set it on connecting.
            Manager.IsWebServiceConnected = false;
            pay.Show(form);
            Panel panelPay = Ui.Find<Panel>(pay, "panelPay");
            // Pumps messages for up to 100 × 50 ms while the form connects and shows its pay
            // panel.
            for (int i = 0; i < 100 && !panelPay.Visible; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.True(Manager.IsWebServiceConnected);
            Assert.True(panelPay.Visible);

            // Under Mono, HttpUtility (used for the address) swaps in System.Web's configuration,
            // and a proxy not yet read would then lose App.config's: read it first.
            Assert.NotNull(System.Net.WebRequest.DefaultWebProxy);
            string url = null;
            Assert.Equal(new[] { "FormWebBrowser" }, Ui.Dismissing(
                () => Click(pay, "buttonPay"), browser => url = ((FormWebBrowser)browser).WebURL));
            Assert.StartsWith("http://127.0.0.1:18082/pay?", url);
            // The address carries Manager.Finger in its custom parameter, and paying only opens
            // the browser: the program stays unpaid.
            Assert.Contains("custom=" + Manager.Finger, url);
            Assert.False(Manager.IsFeaturesEnabled);
            Assert.True(Ui.Get<MenuItem>(form, "menuRegister").Visible);
        }
    }
}
