/*
 * Checks the AddRow extensions for grids and list boxes, both on the UI thread and from a worker
 * while the test thread pumps messages. It also checks the null-element and blank-string
 * extensions. Each control test shows a real form so the controls have handles.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NeteaseCloudMusic;
using Xunit;

namespace Tests
{
    public class ExtentTests
    {
        /// <summary>
        /// Runs the action on a worker thread and pumps messages until it ends, so its Invoke can run.
        /// </summary>
        private static void OnWorker(Action action)
        {
            Task task = Task.Run(action);
            // Waiting without this pump would block the UI thread and stall the worker; after the
            // loop, Wait serves only to rethrow an exception the action threw.
            while (!task.IsCompleted)
            {
                Application.DoEvents();
            }
            task.Wait();
        }

        [Fact]
        public void DataGridViewAddRowLogsTimeAndTextInTheSelectedFirstDisplayedRow()
        {
            using (Form form = new Form())
            {
                DataGridView dgv = new DataGridView { ColumnCount = 3, Dock = DockStyle.Fill };
                form.Controls.Add(dgv);
                form.Show();
                void Check(int rowIndex, string text)
                {
                    Assert.Matches(@"^\d\d:\d\d:\d\d$", (string)dgv.Rows[rowIndex].Cells[1].Value);
                    Assert.Equal(text, dgv.Rows[rowIndex].Cells[2].Value);
                    Assert.Equal(rowIndex, Assert.Single(dgv.SelectedRows.Cast<DataGridViewRow>()).Index);
                    Assert.Equal(rowIndex, dgv.FirstDisplayedScrollingRowIndex);
                }
                // After thirty UI rows, row 29 must be the only selected row and the first
                // displayed one, and the worker's row then takes index 30 under the same checks.
                for (int i = 0; i < 30; i++)
                {
                    dgv.AddRow("ui " + i);
                }
                Check(29, "ui 29");
                OnWorker(() => dgv.AddRow("worker"));
                Check(30, "worker");
            }
        }

        [Fact]
        public void ListBoxAddRowFromWorkerSelectsTimedItem()
        {
            using (Form form = new Form())
            {
                ListBox listBox = new ListBox();
                form.Controls.Add(listBox);
                form.Show();
                listBox.AddRow("first");
                OnWorker(() => listBox.AddRow("second"));
                Assert.Equal(2, listBox.Items.Count);
                Assert.Matches(@"^\d\d:\d\d:\d\d second$", (string)listBox.Items[1]);
                Assert.Equal(1, listBox.SelectedIndex);
            }
        }

        [Fact]
        public void MissingElementAsksToLogInAndReturnsFalse()
        {
            foreach (Func<bool> call in new Func<bool>[] { () => ((HtmlElement)null).InputValue("x"), () => ((HtmlElement)null).ButtonClick() })
            {
                // Reset per call so the assertion below sees only the window this call opened.
                string shown = null;
                using (Timer timer = new Timer { Interval = 200 })
                {
                    // This Windows Forms timer ticks on the UI thread, so it fires only while
                    // call() pumps messages inside its modal window. It records the first open
                    // form's title and closes that form so call() can return.
                    timer.Tick += (sender, e) =>
                    {
                        foreach (Form open in Application.OpenForms)
                        {
                            shown = open.Text;
                            open.Close();
                            break;
                        }
                    };
                    timer.Start();
                    Assert.False(call());
                }
                Assert.Equal("提示", shown);
            }
        }

        [Fact]
        public void IsNullOrWhiteSpaceTellsBlankFromText()
        {
            // A null receiver works because the extension is a static call; whitespace-only text
            // counts as blank, while text with surrounding spaces does not.
            Assert.True(((string)null).IsNullOrWhiteSpace());
            Assert.True("".IsNullOrWhiteSpace());
            Assert.True("   ".IsNullOrWhiteSpace());
            Assert.False(" text ".IsNullOrWhiteSpace());
        }
    }
}
