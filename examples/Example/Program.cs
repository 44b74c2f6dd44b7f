using System;
using System.Windows.Forms;

namespace App.Example
{
    /// <summary>
    /// Asks for a page address, downloads its frames and shows them under a scrolling caption.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its dialogs and controls.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var input = new InputDialog("Example", "Page address:", "http://example.com/page");
            // The result is not checked: after cancelling or closing, InputValue still holds the
            // default address.
            input.ShowDialog();

            var downloader = new ImageDownloader(input.InputValue, new ClientConfig());
            downloader.StartDownload(true);
            Console.WriteLine("Status: " + downloader.GetStatus() + " " + downloader.GetErrorMessage());

            var list = new EntryList();
            list.Add(downloader.CreateSnapshot());
            // Last gives the newest entry without removing it.
            var snapshot = list.Last();
            Console.WriteLine("Index of " + snapshot.Title + ": " + list.IndexOfName(snapshot.Title));

            var form = new Form { Text = "Example", Width = 560, Height = 160 };
            var frames = new FlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (var frame in snapshot.Frames)
            {
                // Frames that failed to download are null and get no picture box.
                if (frame != null)
                {
                    frames.Controls.Add(new PictureBox { Image = frame, SizeMode = PictureBoxSizeMode.AutoSize });
                }
            }
            var caption = new MarqueeLabel { Text = snapshot.Title + " from " + snapshot.Author, Dock = DockStyle.Top };
            var columns = new Button { Text = "Columns...", Dock = DockStyle.Bottom };
            columns.Click += (sender, e) =>
            {
                var dialog = new TextInputDialog();
                dialog.ShowDialog();
                Console.WriteLine("Left: " + dialog.LeftColumn + " Right: " + dialog.RightColumn);
            };
            // The fill panel is added first so the top caption and bottom button dock before it
            // and it takes only the space left between them.
            form.Controls.Add(frames);
            form.Controls.Add(caption);
            form.Controls.Add(columns);
            Application.Run(form);
        }
    }
}
