/*
 * Drives the real main window on its own STA thread. Links typed into the box and added with the
 * button must both download to MP3s, and at most one row may show Downloading at a time, since the
 * settings allow one parallel download. The test thread reads and changes controls through Invoke,
 * polls the status column until no row is queued or downloading, then closes the form and joins
 * the UI thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MetroApp.Tests
{
    [Collection("Program")]
    public class MainFormTests
    {
        private readonly ProgramFixture fixture;

        public MainFormTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LinksAddedInTheWindowDownloadOneAtATime()
        {
            string output = fixture.UseStandIn(1);
            MainForm form = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            // WinForms needs an STA thread running its own message loop; Application.Run returns
            // once the form closes, which lets Join end.
            Thread ui = new Thread(() =>
            {
                form = new MainForm();
                form.Shown += (sender, e) => shown.Set();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Waiting for Shown ensures that form is assigned and its controls exist before the
            // test looks them up.
            Assert.True(shown.WaitOne(TimeSpan.FromSeconds(30)));
            ListView downloads = (ListView)form.Controls.Find("downloadsList", true).Single();
            LoadingCircle circle = (LoadingCircle)form.Invoke((Func<LoadingCircle>)(() => form.Controls.OfType<StatusStrip>().Single().Items.OfType<LoadingCircleToolStripMenuItem>().Single().LoadingCircleControl));
            // The loading circle in the status strip is expected to keep exactly its preferred
            // size.
            Assert.Equal(circle.GetPreferredSize(Size.Empty), circle.Size);
            form.Invoke((Action)(() =>
            {
                form.Controls.Find("linksBox", true).Single().Text = "http://www.youtube.com/watch?v=vid00000001\r\nhttp://www.youtube.com/watch?v=vid00000004";
                ((Button)form.Controls.Find("addButton", true).Single()).PerformClick();
            }));

            string[] statuses = null;
            int mostRunning = 0;
            Wait.Until(() =>
            {
                // Column 3 holds each row's status; mostRunning keeps the highest count of
                // Downloading rows seen at any poll.
                statuses = (string[])form.Invoke((Func<string[]>)(() => downloads.Items.Cast<ListViewItem>().Select(row => row.SubItems[3].Text).ToArray()));
                mostRunning = Math.Max(mostRunning, statuses.Count(status => status == "Downloading"));
                // Done once both rows exist and neither is Queued or Downloading; the limit is 120
                // seconds because the two downloads run one after the other.
                return statuses.Length == 2 && statuses.All(status => status != "Queued" && status != "Downloading");
            }, 120);
            form.Invoke((Action)form.Close);
            ui.Join();

            Assert.Equal(new[] { "done", "done" }, statuses);
            Assert.Equal(1, mostRunning);
            Assert.True(File.Exists(Path.Combine(output, "_Calm Piano Music_.mp3")));
            Assert.True(File.Exists(Path.Combine(output, "_Electronic Music Set_.mp3")));
        }
    }
}
