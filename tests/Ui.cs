/*
 * Feeds test bodies into a blocking queue that a single background STA thread consumes, so windows
 * and their HTML views are created and pumped on one thread for all tests. Run blocks the caller
 * until the queued test has finished and then rethrows its exception. Until polls a condition
 * while pumping messages. View and Calls locate a form's single HtmlView and take a snapshot of
 * its recorded calls.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ELNONO.Forms;

// Runs every window test on one STA thread, as the program's own message loop would.
static class Ui
{
    /// <summary>
    /// Shared by all tests and consumed by the worker thread for the life of the process.
    /// </summary>
    private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

    static Ui()
    {
        var thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
        thread.SetApartmentState(ApartmentState.STA);
        // As a background thread, the worker does not keep the test process alive.
        thread.IsBackground = true;
        thread.Start();
    }

    public static void Run(Action test)
    {
        Exception error = null;
        using (var done = new ManualResetEventSlim())
        {
            // Catching inside the action keeps the worker thread alive after a failed test, and
            // setting done in finally releases the caller in every case.
            work.Add(() => { try { test(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
        }
        // Capture preserves the original stack trace when the exception is rethrown.
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
    }

    // Pumps the message loop until the condition holds.
    public static void Until(Func<bool> condition)
    {
        var watch = Stopwatch.StartNew();
        while (!condition())
        {
            // Gives up after ten seconds instead of hanging the test run.
            if (watch.Elapsed > TimeSpan.FromSeconds(10)) throw new TimeoutException();
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    public static HtmlView View(Form form)
    {
        // Single throws unless the form holds exactly one HtmlView.
        return form.Controls.OfType<HtmlView>().Single();
    }

    public static string[] Calls(Form form)
    {
        // Copies the calls into an array, so calls recorded later do not change the returned
        // snapshot.
        return View(form).Calls.Cast<string>().ToArray();
    }
}
