/*
 * Exercises three helpers from AlbeTix.FormEx on real WinForms controls. The first writes a
 * coloured line to the log box between BeginUpdate and EndUpdate. The second sizes a combo box's
 * drop-down list to its widest item. The third checks that the clipboard listener raises its
 * static event once when the clipboard text changes. PumpFor runs the message loop on the test
 * thread so that timers and polling can fire.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using AlbeTix.FormEx;
using Xunit;

namespace LazyVoiceFinder.Tests
{
    public class FormExTests
    {
        [Fact]
        public void RichTextBoxEx_WritesColouredLogLineWithRedrawSuspended()
        {
            // BeginUpdate/EndUpdate send WM_SETREDRAW through user32, which the stand-in answers
            // under Mono.
            using (var log = new RichTextBoxEx())
            {
                log.BeginUpdate();
                log.AppendText(Color.Red, "[12:00:00] Initialized.\r\n");
                log.EndUpdate();

                Assert.Contains("Initialized.", log.Text);
                // A second EndUpdate with no BeginUpdate still open throws, so the calls must stay
                // paired.
                Assert.Throws<InvalidOperationException>(() => log.EndUpdate());
            }
        }

        [Fact]
        public void AdjustDropDownWidth_WidensToWidestItemButNotBelowBoxWidth()
        {
            using (var combo = new ComboBox())
            {
                combo.Width = 60;
                string longest = "A language name much wider than the box";
                combo.Items.AddRange(new object[] { "en", longest, "ja" });

                BxComboBoxExtender.AdjustDropDownWidth(combo);
                // The width is the longest item measured with TextRenderer in the combo's own
                // font.
                Assert.Equal(TextRenderer.MeasureText(longest, combo.Font).Width, combo.DropDownWidth);

                combo.Items.Remove(longest);
                BxComboBoxExtender.AdjustDropDownWidth(combo);
                // Once every item is narrower than the box, the drop-down falls back to the box's
                // 60-pixel width.
                Assert.Equal(60, combo.DropDownWidth);
            }
        }

        [Fact]
        public void ClipboardUpdate_FiresWhenClipboardTextChanges()
        {
            int count = 0;
            EventHandler handler = (s, e) => count++;
            // The Guid makes each clipboard text unique, so every SetText is a real change.
            Clipboard.SetText("before " + Guid.NewGuid());
            // Another subscriber's polling (a main window of an earlier test) sees the text first.
            PumpFor(1200);
            BxClipboardListner.ClipboardUpdate += handler;
            try
            {
                PumpFor(1200);
                // Subscribing alone must not raise the event for text that was already there.
                Assert.Equal(0, count);

                Clipboard.SetText("after " + Guid.NewGuid());
                var sw = Stopwatch.StartNew();
                // Polls for up to five seconds, pumping messages so the listener can see the
                // change.
                while (count == 0 && sw.ElapsedMilliseconds < 5000)
                {
                    PumpFor(50);
                }
                Assert.Equal(1, count);
            }
            finally
            {
                // The event is static, so the handler is removed even when an assert fails,
                // keeping it from counting in later tests.
                BxClipboardListner.ClipboardUpdate -= handler;
            }
        }

        /// <summary>
        /// Calls DoEvents about every 10 ms for the given time, so that WinForms timers run on this
        /// thread.
        /// </summary>
        private static void PumpFor(int milliseconds)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
