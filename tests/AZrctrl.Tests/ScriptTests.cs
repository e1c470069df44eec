using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AZrctrl.Tests
{
    /// <summary>
    /// rcscripts.txt and the virtual keyboard.
    /// </summary>
    public unsafe class ScriptTests
    {
        private static String WriteScripts()
        {
            String file = Path.GetTempFileName();
            File.WriteAllText(file, "before any script\r\n[Fox Channel]\r\n8\r\n 3 \r\nok\r\nNOSUCH\r\n\r\n[Turn Off]\r\nSLEEP\r\n");
            return file;
        }

        private static String[] Names(Func<bool, IntPtr> next)
        {
            next(true);
            return Enumerable.Range(0, 100).Select(i => Module1.WCHAR2String((char*)next(false))).TakeWhile(s => s != null).ToArray();
        }

        private static uint[] Presses(int set, String text)
        {
            uint* buffer = Module1.vkButtonString(Module1.rcb, set, Module1.String2WCHAR(text));
            return (buffer == null) ? null : Enumerable.Range(1, (int)buffer[0] - 1).Select(i => (uint)Module1.rcButtonCode(Module1.rcb, (int)buffer[i])).ToArray();
        }

        [Fact]
        public void Scripts_are_read_by_name_with_the_buttons_they_name()
        {
            Assert.Equal(2, Module1.scriptsLoad(Module1.rcb, WriteScripts()));
            Assert.Equal(new[] { "Fox Channel", "Turn Off" }, Names(restart => (IntPtr)Module1.scriptEnumName(Module1.rcb, restart)));
            Assert.Equal(1, Module1.scriptByName(Module1.rcb, Module1.String2WCHAR("Turn Off")));
            Assert.Equal(-1, Module1.scriptByName(Module1.rcb, Module1.String2WCHAR("Nothing")));

            // Lines naming no button are left out; names match in any case.
            uint* buttons = Module1.scriptButtons(Module1.rcb, 0);
            Assert.Equal(3u, Module1.scriptLength(Module1.rcb, 0));
            Assert.Equal(new byte[] { 8, 3, 16 }, new[] { Module1.rcButtonCode(Module1.rcb, (int)buttons[0]), Module1.rcButtonCode(Module1.rcb, (int)buttons[1]), Module1.rcButtonCode(Module1.rcb, (int)buttons[2]) });
        }

        [Fact]
        public void A_script_from_the_remote_menu_sends_its_buttons_in_order()
        {
            using (UI ui = new UI()) {
                Module1.scriptsLoad(Module1.rcb, WriteScripts());
                ui.Open();
                ToolStripItemCollection items = ui.Get<ToolStripMenuItem>("menuRemote").DropDownItems;
                Assert.Equal(new[] { "Fox Channel", "Turn Off" }, new[] { items[4].Text, items[5].Text });

                ui.Click("menuRemote_Clicked", "Fox Channel");
                ui.WaitFor(() => ui.Box.Keys.Length == 3);
                Assert.Equal(new[] { "8", "3", "16" }, ui.Box.Keys);
            }
        }

        [Fact]
        public void Without_scripts_the_menu_offers_the_help_message()
        {
            using (UI ui = new UI(false)) {
                ui.Open();
                Assert.Equal("Scripts not found", ui.Get<ToolStripMenuItem>("menuRemote").DropDownItems[4].Text);
                ui.Click("menuRemote_Clicked", "Scripts not found");
                Assert.StartsWith("Create or edit rcscripts.txt file to automate operations.", ui.Messages.Single());
            }
        }

        [Fact]
        public void The_keyboard_box_refuses_and_drops_characters_outside_the_set()
        {
            using (UI ui = new UI(false)) {
                ui.Open();
                TextBox text = ui.Get<TextBox>("vkText");
                KeyPressEventArgs lower = new KeyPressEventArgs('a'), upper = new KeyPressEventArgs('A');
                ui.Call("vkText_KeyPress", text, lower);
                ui.Call("vkText_KeyPress", text, upper);
                Assert.True(lower.Handled && lower.KeyChar == '\0');
                Assert.False(upper.Handled);

                text.Text = "AB12";
                ui.Get<ComboBox>("vkType").SelectedIndex = 2;
                Assert.Equal("12", text.Text);
            }
        }

        [Fact]
        public void Send_types_the_text_on_the_box_and_clears_the_box_and_refuses_an_empty_one()
        {
            using (UI ui = new UI()) {
                ui.Open();
                ui.Call("vkSend_Click", null, EventArgs.Empty);
                ui.WaitFor(() => ui.Messages.Count == 1);
                Assert.Equal("String empty, too large or with invalid characters.", ui.Messages[0]);

                // Set 8 is the phone pad: 5 is one down and one right of 1.
                ui.Get<ComboBox>("vkType").SelectedIndex = 8;
                ui.Get<TextBox>("vkText").Text = "5";
                ui.Call("vkSend_Click", null, EventArgs.Empty);
                ui.WaitFor(() => ui.Box.Keys.Length == 3 && ui.Get<TextBox>("vkText").Text == "");
                Assert.Equal(new[] { "13", "15", "16" }, ui.Box.Keys);
            }
        }

        [Fact]
        public void Keyboard_text_becomes_arrow_moves_and_OK_from_cell_to_cell()
        {
            // UP 12, DOWN 13, LEFT 14, RIGHT 15, OK 16; set 4 has ten columns, digits on row 3.
            Assert.Equal(new uint[] { 16, 15, 16, 13, 13, 13, 14, 16, 12, 12, 12, 16 }, Presses(4, "AB1A"));
            Assert.Equal(new uint[0], Presses(4, ""));
            Assert.Null(Presses(4, "Ab"));
            // Fifty trips between opposite corners do not fit the buffer.
            Assert.Null(Presses(8, String.Concat(Enumerable.Repeat("1#", 50))));
            Assert.True(Module1.vkSetHasChar(Module1.rcb, 8, (sbyte)'#'));
            Assert.False(Module1.vkSetHasChar(Module1.rcb, 8, (sbyte)'A'));
        }
    }
}
