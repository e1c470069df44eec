using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace AZrctrl.Tests
{
    /// <summary>
    /// The remote's picture, keys, shortcuts, Reboot and the screen capture, against the stand-in.
    /// </summary>
    public unsafe class RemoteTests
    {
        private static object[] Key(Keys key)
        {
            return new object[] { new Message(), key };
        }

        [Fact]
        public void A_click_on_a_button_of_the_picture_sends_its_command_and_the_hand_shows_over_buttons_only()
        {
            using (UI ui = new UI()) {
                ui.Open();
                PictureBox picture = ui.Get<PictureBox>("pictureRC");
                int dx = (picture.Width - picture.Image.Width) / 2, dy = (picture.Height - picture.Image.Height) / 2;

                ui.Call("pictureRC_MouseMove", picture, new MouseEventArgs(MouseButtons.None, 0, dx + 30, dy + 50, 0));
                Assert.Equal(Cursors.Hand, picture.Cursor);
                ui.Call("pictureRC_MouseMove", picture, new MouseEventArgs(MouseButtons.None, 0, dx + 2, dy + 2, 0));
                Assert.Equal(Cursors.Default, picture.Cursor);

                // Button "1" lies at 15,40 (30x20); 2,2 holds no button and sends nothing.
                ui.Call("pictureRC_MouseClick", picture, new MouseEventArgs(MouseButtons.Left, 1, dx + 2, dy + 2, 0));
                ui.Call("pictureRC_MouseClick", picture, new MouseEventArgs(MouseButtons.Left, 1, dx + 30, dy + 50, 0));
                ui.WaitFor(() => ui.Box.Keys.Length == 1);
                Assert.Equal(new[] { "1" }, ui.Box.Keys);
            }
        }

        [Fact]
        public void A_mapped_key_on_the_remote_tab_sends_its_button_and_an_unmapped_one_nothing()
        {
            using (UI ui = new UI()) {
                ui.Open();
                ui.Call("ProcessCmdKey", Key(Keys.Z));
                ui.WaitFor(() => true);
                ui.Call("ProcessCmdKey", Key(Keys.Up));
                ui.WaitFor(() => ui.Box.Keys.Length == 1);
                Assert.Equal(new[] { "12" }, ui.Box.Keys);
            }
        }

        [Fact]
        public void Keyboard_shortcuts_list_the_buttons_with_their_keys_and_send_the_chosen_one()
        {
            using (UI ui = new UI()) {
                ui.Open();
                ToolStripMenuItem shortcuts = (ToolStripMenuItem)ui.Get<ToolStripMenuItem>("menuRemote").DropDownItems[0];
                // 15 buttons a level, then More.
                Assert.Equal(16, shortcuts.DropDownItems.Count);
                Assert.Equal("More", shortcuts.DropDownItems[0].Text);
                Assert.Equal("POWER", shortcuts.DropDownItems[1].Text);
                Assert.Equal("P", ((ToolStripMenuItem)shortcuts.DropDownItems[1]).ShortcutKeyDisplayString);

                ui.Click("menuRemote_ShortcutClicked", "MENU");
                ui.WaitFor(() => ui.Box.Keys.Length == 1);
                Assert.Equal(new[] { "10" }, ui.Box.Keys);
            }
        }

        [Fact]
        public void Reboot_STB_restarts_the_box()
        {
            using (UI ui = new UI()) {
                ui.Open();
                ui.Click("menuRemote_Clicked", "Reboot STB");
                ui.WaitFor(() => ui.Box.Restarts == 1);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void Capture_shows_the_box_screen_marks_it_outdated_and_refetches_it()
        {
            using (UI ui = new UI()) {
                ui.Open();
                PictureBox screen = ui.Get<PictureBox>("pictureSC");
                ui.Get<CheckBox>("checkAutomaticSC").Checked = false;
                ui.Get<CheckBox>("checkEnableSC").Checked = true;
                ui.WaitFor(() => screen.Image.Width == 720 && ((Bitmap)screen.Image).GetPixel(700, 5).ToArgb() == Color.Navy.ToArgb());
                Assert.True(screen.Enabled);

                // Automatic refresh off: a command marks the picture outdated.
                ui.Call("ProcessCmdKey", Key(Keys.D7));
                ui.WaitFor(() => !screen.Enabled);
                Assert.Equal(new[] { "7" }, ui.Box.Keys);

                // Space refreshes instead of sending a key.
                ui.Call("ProcessCmdKey", Key(Keys.Space));
                ui.WaitFor(() => screen.Enabled);
                Assert.Equal(new[] { "7" }, ui.Box.Keys);

                // Automatic refresh on: each command refetches the screen.
                ui.Get<CheckBox>("checkAutomaticSC").Checked = true;
                Image before = screen.Image;
                ui.Call("ProcessCmdKey", Key(Keys.D8));
                ui.WaitFor(() => screen.Image != before && screen.Enabled);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void Save_as_writes_the_capture_in_the_chosen_format()
        {
            using (UI ui = new UI()) {
                ui.Open();
                ui.Get<CheckBox>("checkEnableSC").Checked = true;
                ui.WaitFor(() => ui.Get<PictureBox>("pictureSC").Image.Width == 720);
                String file = Path.Combine(Path.GetTempPath(), "capture.jpg");
                File.Delete(file);
                ui.OnDialog = UI.FileDialog(file, 1);
                ui.Call("buttonSaveSC_Click", null, EventArgs.Empty);
                using (Image saved = Image.FromFile(file)) {
                    Assert.Equal(ImageFormat.Jpeg, saved.RawFormat);
                    Assert.Equal(new Size(720, 576), saved.Size);
                }
            }
        }

        [Fact]
        public void Without_a_box_or_with_the_box_stopped_commands_fail_quickly()
        {
            using (UI ui = new UI()) {
                // A box whose stand-in is not running.
                String stopped = UI.FreeAddress();
                Module1.stbAdd(Module1.settings, "Stopped", stopped);
                Module1.stbSelect(Module1.settings, Module1.String2WCHAR("Stopped"));
                ui.Open();
                Stopwatch watch = Stopwatch.StartNew();
                ui.Call("ProcessCmdKey", Key(Keys.D1));
                ui.WaitFor(() => true);
                Assert.True(watch.ElapsedMilliseconds < 2500);

                // A failed capture says why and leaves the picture as it was.
                Image before = ui.Get<PictureBox>("pictureSC").Image;
                ui.Call("buttonRefreshSC_Click", null, EventArgs.Empty);
                ui.WaitFor(() => ui.Messages.Count == 1);
                Assert.StartsWith("STB " + stopped + ":", ui.Messages[0]);
                Assert.Same(before, ui.Get<PictureBox>("pictureSC").Image);

                Module1.settings->stbSelected = -1;
                ui.Call("menuAZBox_Rebuild");
                ui.Call("buttonRefreshSC_Click", null, EventArgs.Empty);
                ui.WaitFor(() => ui.Messages.Count == 2);
                Assert.Equal("No STB selected.", ui.Messages[1]);
            }
        }
    }
}
