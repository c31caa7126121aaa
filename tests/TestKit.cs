using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using EF;
using MySqlConnector;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace IQ.Tests
{
    /// <summary>Drives the screens as a user would: all on one UI thread, against the database named by IQ_DB,
    /// loaded afresh from stubs/schema.sql; message boxes and drop-down lists are answered by the test.</summary>
    public static class Kit
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static readonly Queue<DialogResult> replies = new Queue<DialogResult>();
        static readonly Queue<Action<Form>> dialogs = new Queue<Action<Form>>();
        public static readonly List<string> Boxes = new List<string>();

        static Kit()
        {
            // Background, so the process can exit while this thread waits forever for more work;
            // every screen and every test body runs here, one at a time, in order.
            var thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment, and the state must be set before
            // Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs a test's body on the UI thread with a fresh database, closing its windows after.</summary>
        public static void Ui(Action body)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    // This timer ticks only through this thread's message loop, which also runs
                    // inside a modal ShowDialog or message box, so it can answer modals that block
                    // the test body.
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => AnswerModal();
                    try
                    {
                        // Queues are cleared each run so replies a failed test never used don't
                        // answer the next test's boxes.
                        ResetDatabase();
                        Boxes.Clear();
                        replies.Clear();
                        dialogs.Clear();
                        timer.Start();
                        body();
                    }
                    catch (Exception e) { failure = e; }
                    finally
                    {
                        timer.Dispose();
                        // Copied first because disposing a form removes it from OpenForms while it
                        // is being enumerated.
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                        done.Set();
                    }
                });
                done.Wait();
            }
            // Wrapping keeps the UI-thread exception, with its own stack trace, as InnerException.
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        /// <summary>Closes the modal window open now: a message box (its text goes to Boxes; answered by the next
        /// Reply, else OK), or another dialog, such as a drop-down list (handled by the next Dialog or Pick).</summary>
        static void AnswerModal()
        {
            // The last visible modal is the one opened most recently, so nested dialogs are
            // answered innermost first.
            Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (modal == null) return;
            // Recognised by type name and a private field read by reflection, so this depends on
            // the Windows Forms implementation's internal names; if the field is missing, GetField
            // gives null and this throws.
            if (modal.GetType().Name == "MessageBoxForm")
            {
                Boxes.Add((string)modal.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(modal));
                // Setting DialogResult closes the modal. A non-message dialog with no queued
                // handler stays open while the timer keeps ticking.
                modal.DialogResult = replies.Count > 0 ? replies.Dequeue() : DialogResult.OK;
            }
            else if (dialogs.Count > 0) dialogs.Dequeue()(modal);
        }

        /// <summary>Answers the next message box so (Yes, No …).</summary>
        public static void Reply(DialogResult result) => replies.Enqueue(result);

        /// <summary>Handles the next dialog that is not a message box.</summary>
        public static void Dialog(Action<Form> handler) => dialogs.Enqueue(handler);

        /// <summary>The first cell of each row the last picked drop-down list held.</summary>
        public static string[] Listed;

        /// <summary>Picks the row (1-based; -1 closes the list) in the next drop-down list.</summary>
        public static void Pick(int row) => Dialog(f =>
        {
            var list = f.Controls.OfType<ListView>().Single();
            Listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            // Pick(2) selects Items[1]; 0 or -1 selects nothing and cancels.
            if (row > 0) list.Items[row - 1].Selected = true;
            f.DialogResult = row > 0 ? DialogResult.OK : DialogResult.Cancel;
        });

        public static EFForm Open(string name)
        {
            var form = (EFForm)Program.Open(name);
            form.Show();
            // Lets Load, Shown and pending painting run before the test acts.
            Application.DoEvents();
            return form;
        }

        /// <summary>Clicks the screen's button of that key (F2 … FC, OK, Cancel) and waits for what it opened.</summary>
        public static void Press(EFForm form, string key)
        {
            var button = (Button)form.Controls.Find(key, true).Single();
            Xunit.Assert.True(button.Enabled, key + " is not enabled");
            // If the click opens a modal, PerformClick returns only after the timer has answered
            // it.
            button.PerformClick();
            Application.DoEvents();
        }

        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        public static EFGrid Grid(Form form, string name = "efGrid1") => Find<EFGrid>(form, name);

        /// <summary>Opens the screen and queries it (F2) with the condition typed in its first entry box.</summary>
        public static EFForm Query(string screen, string condition)
        {
            EFForm form = Open(screen);
            Type(form, "efLabelText1", condition);
            Press(form, "F2");
            return form;
        }

        public static bool Enabled(Form form, string key) => Find<Button>(form, key).Enabled;

        /// <summary>The texts of a grid column, row by row.</summary>
        public static string[] Column(EFGrid grid, string col) => Enumerable.Range(1, grid.EFUserRows).Select(r => grid.GetDataDisplay(r, col)).ToArray();

        /// <summary>Clicks the button at the right of a grid cell, as the user does.</summary>
        public static void ClickCellButton(EFGrid grid, int row, string col)
        {
            // EFGetRectangle gives screen coordinates. The click lands 4 px inside the right edge,
            // mid-height: a cell right=180, top=40, height=20 is clicked at (176, 50).
            Rectangle cell = grid.RectangleToClient(EFFunction.EFGetRectangle(grid, row, grid.Cols[col].Index));
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.Right - 4, cell.Top + cell.Height / 2, 0) });
            Application.DoEvents();
        }

        /// <summary>Types text into a cell as the user does (the grid asks AllowEditing and BeforeEdit; a space ticks 选择);
        /// answers whether it took it.</summary>
        public static bool Edit(EFGrid grid, int row, string col, string text)
        {
            grid.Select(row, grid.Cols[col].Index, false);
            // The first character starts editing as a real keystroke does; the grid leaves Editor
            // null if it refuses the edit.
            typeof(C1FlexGrid).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyPressEventArgs(text[0]) });
            // The check column opens no editor; the key only toggles the value, and true.Equals
            // also copes with null.
            if (grid.Cols[col].Name == "check_option") return true.Equals(grid[row, col]);
            if (grid.Editor == null) return false;
            grid.Editor.Text = text;
            grid.FinishEditing(false);
            return true;
        }

        public static void Type(EFForm form, string labelText, string text) => Find<EFLabelText>(form, labelText).EFEnterText = text;

        public static string ThisMonth => DateTime.Now.ToString("yyyyMM");
        public static string Today => DateTime.Now.ToString("yyyyMMdd");

        static string ConnectionString => Environment.GetEnvironmentVariable("IQ_DB") ?? "Server=localhost;User ID=iq;Password=iq;Database=iq";

        public static int Count(string table) => int.Parse(Sql("select count(*) from " + table).Single());

        /// <summary>Runs SQL on the test database; answers the first column of a query's rows.</summary>
        public static List<string> Sql(string sql)
        {
            var rows = new List<string>();
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                // NextResult walks every statement of a multi-statement script, so all of them run
                // and every result set's rows are gathered.
                using (MySqlDataReader reader = new MySqlCommand(sql, connection).ExecuteReader())
                    do
                        while (reader.Read()) rows.Add(reader.IsDBNull(0) ? null : Convert.ToString(reader.GetValue(0)));
                    while (reader.NextResult());
            }
            return rows;
        }

        static void ResetDatabase()
        {
            // Walks up from the output folder until stubs/schema.sql is found; at the root
            // GetDirectoryName gives null and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "schema.sql"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            var tables = Sql("select table_name from information_schema.tables where table_schema = database()");
            // Every table in the current schema is dropped, then the script rebuilds them in the
            // same batch.
            Sql(string.Concat(tables.Select(t => "drop table " + t + ";")) + File.ReadAllText(Path.Combine(dir, "stubs", "schema.sql")));
        }
    }
}
