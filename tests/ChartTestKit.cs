using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Chart;
using Xunit;

/// <summary>
/// The tests that use the quote stand-in share one instance of it and run one at a time, since
/// the main program keeps its state in the static Manager.
/// </summary>
[CollectionDefinition("Quotes", DisableParallelization = true)]
public class QuotesCollection : ICollectionFixture<QuoteServer> { }

/// <summary>
/// Drives the main program's windows in tests.
/// </summary>
public static class Ui
{
    private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>A fresh start of the program: no stocks, orders or positions, the start date.</summary>
    public static void Reset()
    {
        Manager.Stocks = new Hashtable();
        Manager.Symbols = new ArrayList(new[] { "ACME", "BOLT", "CRUX" });
        Manager.Orders = new ArrayList();
        Manager.Positions = new Positions();
        Manager.Balance = new Balance(100000f);
        Manager.History = new History();
        Manager.IncrStocks = new IncrStocks(Manager.StartDate);
        Manager.IsFeaturesEnabled = false;
    }

    /// <summary>A new main window, shown, with the given symbols chosen (and so loaded).</summary>
    public static Form1 Start(params string[] symbols)
    {
        Reset();
        Form1 form = new Form1();
        form.Show();
        foreach (string symbol in symbols)
            Find<ListBox>(form, "lstSymbols").SelectedItem = symbol;
        return form;
    }

    public static T Find<T>(Control root, string name) where T : Control
    {
        return (T)root.Controls.Find(name, true).Single();
    }

    public static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, Hidden).GetValue(owner);
    }

    public static object Call(object owner, string method, params object[] args)
    {
        return owner.GetType().GetMethod(method, Hidden).Invoke(owner, args);
    }

    /// <summary>
    /// Runs the action and closes every window that opens while it runs (message boxes, dialogs),
    /// first handing each to inspect. Returns the message boxes' texts and the other windows'
    /// type names, in the order they opened.
    /// </summary>
    public static List<string> Dismissing(Action action, Action<Form> inspect = null)
    {
        var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        var seen = new List<string>();
        var timer = new Timer { Interval = 300 };
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (before.Contains(form) || !form.Visible)
                    continue;
                FieldInfo text = form.GetType().GetField("msgbox_text", Hidden);
                seen.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
                if (inspect != null && text == null)
                    inspect(form);
                form.Close();
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return seen;
    }
}
