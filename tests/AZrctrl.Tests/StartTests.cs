using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AZrctrl.Tests
{
    /// <summary>
    /// Start, the box list, the settings file and the Help menu.
    /// </summary>
    public unsafe class StartTests
    {
        // Answers the Add New STB dialog with a name and an address
        private static Action<Form> AddBox(String name, String address)
        {
            // Runs later on the UI dialog timer through BeginInvoke. It fills the dialog's private
            // text boxes by reflection, then presses its accept button.
            return f => {
                STBManagerForm dialog = (STBManagerForm)f;
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                ((TextBox)typeof(STBManagerForm).GetField("stbName", flags).GetValue(dialog)).Text = name;
                ((TextBox)typeof(STBManagerForm).GetField("stbAddress", flags).GetValue(dialog)).Text = address;
                ((Button)dialog.AcceptButton).PerformClick();
                // A refused entry leaves the dialog visible after a message box, so it is closed
                // here and the handler that opened it can return.
                if (dialog.Visible) {
                    dialog.Close();
                }
            };
        }

        [Fact]
        public void Window_opens_titled_with_the_version_on_the_remote_tab()
        {
            using (UI ui = new UI(false)) {
                MainForm form = ui.Open();
                // The title is the fixed text followed by the version converted from its WCHAR
                // form.
                Assert.Equal("AZBox HD Remote Control - v" + Module1.WCHAR2String(Module1.version), form.Text);
                Assert.True(ui.Get<TableLayoutPanel>("tabRemote").Visible);
                Assert.False(ui.Get<TableLayoutPanel>("tabChannel").Visible);
            }
        }

        [Fact]
        public void Added_boxes_are_listed_and_the_chosen_one_is_checked_and_shown()
        {
            using (UI ui = new UI(false)) {
                ui.Open();
                ui.OnDialog = AddBox("Living", "10.1.1.1");
                // Each Click calls the handler directly, so OnDialog must be set before the click
                // that opens the dialog.
                ui.Click("menuAZBox_Clicked", "Add New STB...");
                ui.OnDialog = AddBox("Bedroom", "127.0.0.1:8081");
                ui.Click("menuAZBox_Clicked", "Add New STB...");
                ui.Click("menuAZBox_Clicked", "Bedroom");

                ToolStripItemCollection items = ui.Get<ToolStripMenuItem>("menuAZBox").DropDownItems;
                // Separators have empty text, and boxes appear between them in the order they were
                // added.
                Assert.Equal(new[] { "Add New STB...", "", "Living", "Bedroom", "", "Exit" }, new[] { items[0].Text, items[1].Text, items[2].Text, items[3].Text, items[4].Text, items[5].Text });
                Assert.False(((ToolStripMenuItem)items[2]).Checked);
                // Selecting Bedroom moves the check mark off Living, and the status bar shows name
                // @ address.
                Assert.True(((ToolStripMenuItem)items[3]).Checked);
                Assert.Equal("Bedroom @ 127.0.0.1:8081", ui.Get<ToolStripStatusLabel>("statusConnection").Text);
            }
        }

        [Fact]
        public void Add_new_STB_refuses_an_empty_field_and_a_listed_name()
        {
            using (UI ui = new UI(false)) {
                ui.Open();
                // The empty address gives the first message. The second attempt adds Living, and
                // the third is refused for its name although its address differs.
                ui.OnDialog = AddBox("Living", "");
                ui.Click("menuAZBox_Clicked", "Add New STB...");
                ui.OnDialog = AddBox("Living", "10.1.1.1");
                ui.Click("menuAZBox_Clicked", "Add New STB...");
                ui.OnDialog = AddBox("Living", "10.1.1.2");
                ui.Click("menuAZBox_Clicked", "Add New STB...");

                Assert.Equal(new[] { "Enter the STB's name and address.", "An STB named 'Living' is already listed." }, ui.Messages.ToArray());
                // Only the single accepted box is counted.
                Assert.Equal(1, Module1.settings->stbCount);
            }
        }

        [Fact]
        public void Placement_boxes_choice_and_columns_come_back_at_the_next_start()
        {
            // One temp file carries settings across the three UI blocks, which must run in this
            // order.
            String file = Path.GetTempFileName();
            using (UI ui = new UI(false)) {
                Module1.stbAdd(Module1.settings, "Living", "10.1.1.1");
                Module1.stbAdd(Module1.settings, "Bedroom", "10.1.1.2");
                Module1.stbSelect(Module1.settings, Module1.String2WCHAR("Bedroom"));
                MainForm form = ui.Open();
                ui.Click("menuChannel_Clicked", "Show Provider");
                form.Bounds = new Rectangle(120, 80, 1000, 700);
                // Saved while the form is still open, with its bounds set just above and the
                // provider column shown.
                Module1.settingsSave(file);
            }
            using (UI ui = new UI(false)) {
                // Loading after the UI constructor overrides the reset values it wrote.
                Module1.settingsLoad(file);
                MainForm form = ui.Open();
                Assert.Equal(new Rectangle(120, 80, 1000, 700), form.Bounds);
                Assert.Equal("Bedroom @ 10.1.1.2", ui.Get<ToolStripStatusLabel>("statusConnection").Text);
                // Show Provider made column 13 visible, while column 14 stayed hidden.
                Assert.True(ui.Get<DataGridView>("channelGrid").Columns[13].Visible);
                Assert.False(ui.Get<DataGridView>("channelGrid").Columns[14].Visible);

                // Maximised (Xvfb has no window manager to maximise), the normal bounds stay.
                Module1.settingsSetPlacement(Module1.settings, 0, 0, 1280, 1024, 1);
                Module1.settingsSave(file);
            }
            using (UI ui = new UI(false)) {
                Module1.settingsLoad(file);
                // The flag is 1, yet the normal bounds from the first run are kept instead of 0,
                // 0, 1280, 1024.
                Assert.Equal(new[] { 1, 120, 80, 1000, 700 }, new[] { Module1.settings->lastSize, Module1.settings->posX, Module1.settings->posY, Module1.settings->sizeW, Module1.settings->sizeH });
                // A form that is constructed but never shown already reads the saved flag as
                // Maximized.
                using (MainForm form = new MainForm()) {
                    Assert.Equal(FormWindowState.Maximized, form.WindowState);
                }
            }
            File.Delete(file);
        }

        [Fact]
        public void A_saved_position_off_screen_falls_back_to_50_50()
        {
            using (UI ui = new UI(false)) {
                Module1.settings->lastSize = 0;
                // The x position is 10 beyond the value GetSystemMetrics returns for 59, so the
                // window would open off screen.
                Module1.settings->posX = Module1.GetSystemMetrics(59) + 10;
                Module1.settings->posY = 100;
                Module1.settings->sizeW = 1000;
                Module1.settings->sizeH = 700;
                MainForm form = ui.Open();
                Assert.Equal(new Point(50, 50), form.Location);
                // The saved 1000 by 700 size is dropped as well, and the form falls back to its
                // minimum size.
                Assert.Equal(form.MinimumSize, form.Size);
            }
        }

        [Fact]
        public void Help_shows_the_about_dialog_with_the_version()
        {
            using (UI ui = new UI(false)) {
                ui.Open();
                String shown = null;
                // Records the dialog's type name and the text of its first control, then closes it
                // so the handler returns.
                ui.OnDialog = f => { shown = f.GetType().Name + ": " + f.Controls[0].Text; f.Close(); };
                ui.Click("menuHelp_Clicked", "About AZrctrl");
                Assert.Equal("AboutForm: AZrctrl - AZBox HD Remote Control\r\nVersion " + Module1.WCHAR2String(Module1.version), shown);
            }
        }
    }
}
