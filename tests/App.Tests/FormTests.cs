using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace App.Tests
{
    public class FormTests
    {
        private static T Find<T>(Control parent, string text = null) where T : Control
        {
            // Single throws unless exactly one control matches, so each dialog must hold one text
            // box.
            return parent.Controls.OfType<T>().Single(c => text == null || c.Text == text);
        }

        [Fact]
        public void InputDialogTakesTheTextOnOkOrEnterOnly()
        {
            using (var dialog = new InputDialog("Title", "Prompt", "default"))
            {
                // Show rather than ShowDialog, so the test is not blocked.
                dialog.Show();
                var box = Find<TextBox>(dialog);
                Assert.Equal("default", box.Text);
                box.Text = "typed";
                Find<Button>(dialog).PerformClick();
                Assert.Equal("typed", dialog.InputValue);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            using (var dialog = new InputDialog("Title", "Prompt", "default"))
            {
                dialog.Show();
                var box = Find<TextBox>(dialog);
                box.Text = "entered";
                // With no window manager under Xvfb the dialog is never active, so SendKeys reaches
                // nothing; the key press is raised on the text box directly.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(box, new object[] { new KeyPressEventArgs('\r') });
                Assert.Equal("entered", dialog.InputValue);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            using (var dialog = new InputDialog("Title", "Prompt", "default"))
            {
                dialog.Show();
                Find<TextBox>(dialog).Text = "discarded";
                dialog.Close();
                // Closing without OK leaves InputValue at the default.
                Assert.Equal("default", dialog.InputValue);
            }
        }

        [Fact]
        public void TextInputDialogSplitsLinesIntoColumns()
        {
            using (var dialog = new TextInputDialog())
            {
                dialog.Show();
                // Lines without a colon are dropped, only the text up to the second colon counts,
                // the right side is trimmed, and every piece is followed by ": ".
                Find<TextBox>(dialog).Text = "name: Ada\r\na:b:c\r\njunk";
                Find<Button>(dialog, "OK").PerformClick();
                Assert.Equal("name: a: ", dialog.LeftColumn);
                Assert.Equal("Ada: b: ", dialog.RightColumn);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            using (var dialog = new TextInputDialog())
            {
                dialog.Show();
                Find<TextBox>(dialog).Text = "name: Ada";
                Find<Button>(dialog, "Cancel").PerformClick();
                // Cancel leaves both columns null.
                Assert.Null(dialog.LeftColumn);
                Assert.Null(dialog.RightColumn);
            }
        }

        [Fact]
        public void MarqueeLabelScrollsAndReentersFromTheLeft()
        {
            using (var form = new Form())
            {
                // Ten wide letters overflow 60 pixels so the text must scroll, and black on white
                // lets LeftmostInk tell ink from background.
                var label = new MarqueeLabel { Text = "MMMMMMMMMM", Width = 60, Height = 20, ForeColor = Color.Black, BackColor = Color.White };
                form.Controls.Add(label);
                form.Show();
                var first = LeftmostInk(label);
                var moved = false;
                var reentered = false;
                var previous = first;
                // At most 200 ticks of 20 ms, about four seconds, before giving up.
                for (int i = 0; i < 200 && !reentered; i++)
                {
                    Thread.Sleep(20);
                    Application.DoEvents();
                    var left = LeftmostInk(label);
                    moved |= left > first;
                    // After moving right, a jump back left means the text wrapped and came in
                    // again from the left.
                    reentered = moved && left < previous;
                    previous = left;
                }
                Assert.True(moved);
                Assert.True(reentered);
            }
        }

        // The first column holding a dark pixel, or the label's width when none does.
        private static int LeftmostInk(Control label)
        {
            using (var bitmap = new Bitmap(label.Width, label.Height))
            {
                // Renders the control into the bitmap, so the read does not depend on what is on
                // screen.
                label.DrawToBitmap(bitmap, new Rectangle(0, 0, label.Width, label.Height));
                for (int x = 0; x < bitmap.Width; x++)
                {
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        // Brightness below 0.5 counts as ink, which holds for black text on white.
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                        {
                            return x;
                        }
                    }
                }
                return bitmap.Width;
            }
        }
    }
}
