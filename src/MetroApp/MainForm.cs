using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FreeYouTubeToMp3Downloader;
using MetroApp.Library;
using WindowsFormsApplication1;

namespace MetroApp
{
    /// <summary>
    /// The main window: search results, the links to parse and the downloads, each download run by
    /// its own FileDownloader, at most NumberOfParallelDownloads at once.
    /// </summary>
    public class MainForm : Form
    {
        private const int WM_DRAWCLIPBOARD = 0x0308;
        private const int WM_CHANGECBCHAIN = 0x030D;

        private TextBox searchBox = new TextBox { Name = "searchBox", Width = 300 };
        private ListView resultsList = new ListView { Name = "resultsList", View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
        private ImageList thumbnails = new ImageList { ImageSize = new Size(60, 45), ColorDepth = ColorDepth.Depth24Bit };
        private TextBox linksBox = new TextBox { Name = "linksBox", Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private ListView downloadsList = new ListView { Name = "downloadsList", View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
        private LoadingCircleToolStripMenuItem loadingCircle = new LoadingCircleToolStripMenuItem();
        private ToolStripStatusLabel statusLabel = new ToolStripStatusLabel { Name = "statusLabel" };

        private YoutubeSearcher searcher = new YoutubeSearcher();
        // Whether Next page repeats a top music search rather than a keyword search
        private bool topMusic;
        private LinkParser parser;

        private Queue<FileDownloader> queuedDownloads = new Queue<FileDownloader>();
        private int runningDownloads;
        private bool allSucceeded = true;

        private bool inClipboardChain;
        private IntPtr nextClipboardViewer;

        public MainForm()
        {
            Text = "YouTube to MP3";
            Size = new Size(800, 650);

            FlowLayoutPanel searchBar = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            searchBar.Controls.Add(searchBox);
            searchBar.Controls.Add(NewButton("searchButton", "Search", () => Search(false, 1)));
            searchBar.Controls.Add(NewButton("topMusicButton", "Top music", () => Search(true, 1)));
            searchBar.Controls.Add(NewButton("nextPageButton", "Next page", () => Search(topMusic, searcher.currentpage + 1)));
            searchBar.Controls.Add(NewButton("settingsButton", "Settings", ShowSettings));

            resultsList.Columns.Add("Title", 330);
            resultsList.Columns.Add("Author", 150);
            resultsList.Columns.Add("Duration", 80);
            resultsList.Columns.Add("Views", 120);
            resultsList.SmallImageList = thumbnails;
            resultsList.DoubleClick += (sender, e) =>
            {
                foreach (ListViewItem item in resultsList.SelectedItems)
                {
                    AddLink("http://www.youtube.com/watch?v=" + ((YoutubeVideoInfo)item.Tag).VideoID);
                }
            };

            FlowLayoutPanel linkButtons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.TopDown };
            linkButtons.Controls.Add(NewButton("addButton", "Add", AddLinks));
            linkButtons.Controls.Add(NewButton("cancelButton", "Cancel", () =>
            {
                if (parser != null)
                {
                    parser.AbortThread();
                }
            }));
            TableLayoutPanel linksBar = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Height = 70 };
            linksBar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            linksBar.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            linksBar.Controls.Add(linksBox, 0, 0);
            linksBar.Controls.Add(linkButtons, 1, 0);

            downloadsList.Columns.Add("Title", 330);
            downloadsList.Columns.Add("Size", 100);
            downloadsList.Columns.Add("Progress", 80);
            downloadsList.Columns.Add("Status", 240);

            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 76));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            layout.Controls.Add(searchBar);
            layout.Controls.Add(resultsList);
            layout.Controls.Add(linksBar);
            layout.Controls.Add(downloadsList);

            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(loadingCircle);
            statusStrip.Items.Add(statusLabel);

            Controls.Add(layout);
            Controls.Add(statusStrip);

            searcher.OnSearchFinished += searcher_OnSearchFinished;
        }

        private static Button NewButton(string name, string text, Action click)
        {
            Button button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += (sender, e) => click();
            return button;
        }

        private void Search(bool topMusic, int page)
        {
            this.topMusic = topMusic;
            searcher.keyword = searchBox.Text;
            searcher.currentpage = page;
            loadingCircle.LoadingCircleControl.Active = true;
            if (topMusic)
            {
                searcher.Starttopmusic();
            }
            else
            {
                searcher.StartSearch();
            }
        }

        /// <summary>
        /// Runs on the search thread, so the thumbnails are fetched here before the list is filled.
        /// </summary>
        private void searcher_OnSearchFinished(object sender, SearchFinished e)
        {
            List<YoutubeVideoInfo> videos = e.youtubeVideos ?? new List<YoutubeVideoInfo>();
            List<Image> images = videos.Select(video => FetchThumbnail(video.VideoImage)).ToList();
            this.ThreadSafeUpdate(() =>
            {
                loadingCircle.LoadingCircleControl.Active = false;
                statusLabel.Text = e.youtubeVideos == null ? "No results" : "";
                resultsList.Items.Clear();
                thumbnails.Images.Clear();
                for (int i = 0; i < videos.Count; i++)
                {
                    ListViewItem item = resultsList.Items.Add(videos[i].VideoTitile);
                    item.SubItems.Add(videos[i].VideoAuthor);
                    item.SubItems.Add(videos[i].VideoDuration);
                    item.SubItems.Add(videos[i].VideoViews);
                    item.Tag = videos[i];
                    if (images[i] != null)
                    {
                        thumbnails.Images.Add(Helper.ResizeImage(images[i], thumbnails.ImageSize, true));
                        item.ImageIndex = thumbnails.Images.Count - 1;
                    }
                }
            });
        }

        /// <summary>
        /// Goes through the proxy that the settings name; a thumbnail that can't be had is left out.
        /// </summary>
        private static Image FetchThumbnail(string url)
        {
            try
            {
                TblSettings s = SettingHandler.Settings;
                using (WebClient client = new WebClient())
                {
                    client.Proxy = Helper.InitialProxy(s.ProxyIp, s.ProxyPort.ToString(), s.ProxyUserName, s.ProxyPassword, s.ProxyType);
                    return Image.FromStream(new MemoryStream(client.DownloadData(url)));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void AddLink(string url)
        {
            if (linksBox.Text.Length > 0 && !linksBox.Text.EndsWith(Environment.NewLine))
            {
                linksBox.AppendText(Environment.NewLine);
            }
            linksBox.AppendText(url + Environment.NewLine);
        }

        private void AddLinks()
        {
            parser = new LinkParser();
            parser.LinksToParse = linksBox.Lines.Select(line => line.Trim()).Where(line => line != "").ToList();
            parser.OnLinkParsed += (sender, e) => this.ThreadSafeUpdate(() => statusLabel.Text = e.link);
            parser.OnAllLinkParsed += parser_OnAllLinkParsed;
            loadingCircle.LoadingCircleControl.Active = true;
            parser.StartParse();
        }

        /// <summary>
        /// A null list means the parse was cancelled. Each parsed file gets a row and a queued
        /// FileDownloader whose index is that row.
        /// </summary>
        private void parser_OnAllLinkParsed(object sender, AllLinkParsed e)
        {
            this.ThreadSafeUpdate(() =>
            {
                loadingCircle.LoadingCircleControl.Active = false;
                if (e.links == null)
                {
                    statusLabel.Text = "Cancelled";
                    return;
                }
                foreach (YoutubeDownloadFile file in e.links)
                {
                    ListViewItem row = downloadsList.Items.Add(file.title);
                    row.SubItems.Add(file.Size);
                    row.SubItems.Add("0 %");
                    row.SubItems.Add("Queued");
                    FileDownloader downloader = new FileDownloader();
                    downloader.File = file;
                    downloader.index = row.Index;
                    int shown = 0;
                    downloader.OnDownloadProgressChanged += (s, progress) =>
                    {
                        if (progress.percentage != shown)
                        {
                            shown = progress.percentage;
                            this.ThreadSafeUpdate(() => downloadsList.Items[progress.index].SubItems[2].Text = progress.percentage + " %");
                        }
                    };
                    downloader.OnDownloadCompleted += downloader_OnDownloadCompleted;
                    queuedDownloads.Enqueue(downloader);
                }
                StartQueuedDownloads();
            });
        }

        private void StartQueuedDownloads()
        {
            int parallelDownloads = SettingHandler.Settings.NumberOfParallelDownloads.GetValueOrDefault(1);
            while (runningDownloads < parallelDownloads && queuedDownloads.Count > 0)
            {
                FileDownloader downloader = queuedDownloads.Dequeue();
                runningDownloads++;
                downloadsList.Items[downloader.index].SubItems[3].Text = "Downloading";
                downloader.Downloadurl();
            }
        }

        private void downloader_OnDownloadCompleted(object sender, DownloadComplete e)
        {
            this.ThreadSafeUpdate(() =>
            {
                downloadsList.Items[e.index].SubItems[3].Text = e.done ? "done" : e.message;
                allSucceeded &= e.done;
                runningDownloads--;
                StartQueuedDownloads();
                if (runningDownloads == 0)
                {
                    bool shutDown = allSucceeded && SettingHandler.Settings.TurnOfComputerIfProcessedFinishSuccessfully.GetValueOrDefault();
                    allSucceeded = true;
                    if (shutDown)
                    {
                        Helper.ShutDownComputer();
                    }
                }
            });
        }

        /// <summary>
        /// OK saves the edited settings and applies the start-up choice.
        /// </summary>
        private void ShowSettings()
        {
            TblSettings settings = SettingHandler.Settings;
            using (Form dialog = new Form { Text = "Settings", Size = new Size(500, 600) })
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                dialog.Controls.Add(new PropertyGrid { SelectedObject = settings, Dock = DockStyle.Fill });
                dialog.Controls.Add(ok);
                dialog.AcceptButton = ok;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SettingHandler.Settings = settings;
                    Helper.LoadOnWindowsStartup(settings.AutoStartAtWindowsStartUp.GetValueOrDefault());
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (SettingHandler.Settings.AutoPasteUrlFromClipboars.GetValueOrDefault())
            {
                nextClipboardViewer = User32.SetClipboardViewer(Handle);
                inClipboardChain = true;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (inClipboardChain)
            {
                User32.ChangeClipboardChain(Handle, nextClipboardViewer);
                inClipboardChain = false;
            }
            Helper.FindAndKillProcess("ffmpeg");
            base.OnFormClosing(e);
        }

        /// <summary>
        /// While in the clipboard chain: a YouTube watch URL copied anywhere is added as a link, and
        /// both messages are passed on to the next viewer.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (inClipboardChain && m.Msg == WM_DRAWCLIPBOARD)
            {
                string text = Clipboard.GetText().Trim();
                if (Regex.IsMatch(text, @"^https?://(www\.)?youtube\.com/watch\?\S*v="))
                {
                    AddLink(text);
                    if (SettingHandler.Settings.NotifyWhenPastingAddedUrl.GetValueOrDefault())
                    {
                        statusLabel.Text = "Added from the clipboard: " + text;
                    }
                }
                User32.SendMessage(nextClipboardViewer, m.Msg, m.WParam, m.LParam);
            }
            else if (inClipboardChain && m.Msg == WM_CHANGECBCHAIN)
            {
                if (m.WParam == nextClipboardViewer)
                {
                    nextClipboardViewer = m.LParam;
                }
                else
                {
                    User32.SendMessage(nextClipboardViewer, m.Msg, m.WParam, m.LParam);
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
