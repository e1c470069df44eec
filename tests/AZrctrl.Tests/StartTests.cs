using System;
using System.Windows.Forms;
using Xunit;

namespace AZrctrl.Tests
{
    public unsafe class StartTests
    {
        [Fact]
        public void Window_opens_titled_with_the_version_on_the_remote_tab()
        {
            using (UI ui = new UI(false)) {
                MainForm form = ui.Open();
                Assert.Equal("AZBox HD Remote Control - v" + Module1.WCHAR2String(Module1.version), form.Text);
                Assert.True(ui.Get<TableLayoutPanel>("tabRemote").Visible);
                Assert.False(ui.Get<TableLayoutPanel>("tabChannel").Visible);
            }
        }
    }
}
