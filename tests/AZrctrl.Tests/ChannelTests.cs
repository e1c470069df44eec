using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AZrctrl.Tests
{
    /// <summary>
    /// The Channel List tab: Get/Put through the stand-in, Import/Export, columns, search, edits,
    /// deletes and favorites.
    /// </summary>
    public unsafe class ChannelTests
    {
        private static readonly String Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.chl");

        // Gets the stand-in's list, as the Get button does, on the channel tab
        private static DataGridView Get(UI ui)
        {
            ui.Call("tabBar_ChangeTab", 2u);
            ui.Call("clGet_Click", null, EventArgs.Empty);
            ui.WaitFor(() => ui.Get<DataGridView>("channelGrid").Rows.Count > 0);
            return ui.Get<DataGridView>("channelGrid");
        }

        private static String Export(UI ui)
        {
            String file = Path.Combine(Path.GetTempPath(), "export.chl");
            File.Delete(file);
            ui.OnDialog = UI.FileDialog(file);
            ui.Click("menuChannel_Clicked", "Export...");
            return File.ReadAllText(file);
        }

        private static void Import(UI ui, String text)
        {
            String file = Path.Combine(Path.GetTempPath(), "import.chl");
            File.WriteAllText(file, text);
            ui.OnDialog = UI.FileDialog(file);
            ui.Click("menuChannel_Clicked", "Import...");
        }

        private static String[] Names(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value.ToString()).ToArray();
        }

        // Each folder as "name: channel, channel"
        private static String[] Folders(TreeView fav)
        {
            return fav.Nodes.Cast<TreeNode>().Select(n => n.Text + ": " + String.Join(", ", n.Nodes.Cast<TreeNode>().Select(c => c.Text))).ToArray();
        }

        [Fact]
        public void Get_fills_the_grid_and_the_favorites_from_the_box()
        {
            using (UI ui = new UI()) {
                ui.Open();
                DataGridView grid = Get(ui);
                Assert.Equal(new[] { "News One", "Cinema HD", "Radio Eins", "Telegiornale", "Film Notte", "Radio Mare" }, Names(grid));
                Assert.Equal("From STB: TV (4) | Radio (2)", ui.Get<ToolStripLabel>("clInfoLabel").Text);
                Assert.Equal(new object[] { "Astra 19.2E", "News", "SES", "Germany" }, new[] { grid[8, 0].Value, grid[12, 0].Value, grid[13, 0].Value, grid[14, 0].Value });
                Assert.True(grid.Enabled);

                TreeNode folder = ui.Get<TreeView>("channelFav").Nodes.Cast<TreeNode>().Single();
                Assert.Equal("Favorites (1)", ui.Get<ToolStripLabel>("clFavLabel").Text);
                Assert.Equal("Evening", folder.Text);
                Assert.Equal(new[] { "News One 1", "Radio Mare 2" }, folder.Nodes.Cast<TreeNode>().Select(n => n.Text + " " + n.ImageIndex).ToArray());
            }
        }

        [Fact]
        public void Import_reads_a_file_and_export_writes_it_back_the_same()
        {
            using (UI ui = new UI(false)) {
                ui.Open();
                Import(ui, File.ReadAllText(Sample));
                Assert.Equal("Import (import.chl): TV (4) | Radio (2)", ui.Get<ToolStripLabel>("clInfoLabel").Text);
                Assert.Equal(File.ReadAllText(Sample), Export(ui));
            }
        }

        [Fact]
        public void Export_with_nothing_loaded_says_so()
        {
            using (UI ui = new UI(false)) {
                ui.Open();
                ui.Click("menuChannel_Clicked", "Export...");
                Assert.Equal("Channel list data not loaded.", ui.Messages.Single());
                Assert.Equal("Channel list not loaded", ui.Get<ToolStripLabel>("clInfoLabel").Text);
                Assert.False(ui.Get<DataGridView>("channelGrid").Enabled);
            }
        }

        [Fact]
        public void A_malformed_file_shows_why_with_its_line()
        {
            using (UI ui = new UI(false)) {
                ui.Open();
                Import(ui, "[networks]\r\n1\tAstra\r\n[channels]\r\n1\t1\t1\t1\r\n");
                Assert.Equal("Import channel list data error:\r\nLine 4: a channel has 14 fields, not 4", ui.Messages.Single());
            }
        }

        [Theory]
        [InlineData("1\tAstra", "Line 1: record outside a section")]
        [InlineData("[networks]\r\n1\tAstra\r\n[bouquets]", "Line 3: unknown section [bouquets]")]
        [InlineData("[genres]\r\nx\tNews", "Line 2: 'x' is not a number from 0 to 65535")]
        [InlineData("[genres]\r\n1\tNews\tMore", "Line 2: a genres record has 2 fields, not 3")]
        [InlineData("[networks]\r\n1\tAstra\r\n[channels]\r\n2\t1\t1\t1\t1\tOne\t0\t0\t0\t0\t0\t0\t0\t0", "Line 4: network 2 is not listed in [networks]")]
        [InlineData("[networks]\r\n1\tAstra\r\n[channels]\r\n1\t1\t1\t1\t1\tOne\t2\t0\t0\t0\t0\t0\t0\t0", "Line 4: '2' is not a number from 0 to 1")]
        [InlineData("[folders]\r\nEvening\r\n[favorites]\r\n0\t1\t1\t1\t1", "Line 4: the favorite is not in [channels]")]
        [InlineData("[favorites]\r\n0\t1\t1\t1\t1", "Line 2: favorite folder 0 is not listed in [folders]")]
        public void The_reader_refuses_malformed_records(String text, String reason)
        {
            String file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            Module1.channelListClear(Module1.channelList);
            Assert.False(Module1.chlRead(Module1.channelList, file));
            Assert.Equal(reason, Module1.chlErrorText(Module1.channelList));
            Assert.False(Module1.chlRead(Module1.channelList, file + ".missing"));
        }

        [Fact]
        public void Show_provider_and_show_country_show_and_hide_their_columns()
        {
            using (UI ui = new UI()) {
                ui.Open();
                DataGridView grid = Get(ui);
                ui.Click("menuChannel_Clicked", "Show Provider");
                Assert.True(grid.Columns[13].Visible && !grid.Columns[14].Visible);
                ui.Click("menuChannel_Clicked", "Show Country");
                ui.Click("menuChannel_Clicked", "Show Provider");
                Assert.True(!grid.Columns[13].Visible && grid.Columns[14].Visible);
                Assert.Equal(6, grid.Rows.Count);
            }
        }

        [Fact]
        public void Search_selects_the_next_match_wraps_round_and_says_when_nothing_matches()
        {
            using (UI ui = new UI()) {
                ui.Open();
                DataGridView grid = Get(ui);
                ToolStripTextBox box = ui.Get<ToolStripTextBox>("clSearchBox");
                // Laid out with the designer's width, so what is typed can be seen
                Assert.Equal(100, box.Bounds.Width);
                Assert.Equal(100, box.TextBox.Width);
                box.Text = "RADIO";
                int[] found = Enumerable.Range(0, 3).Select(i => { ui.Call("clSearch_Click", null, EventArgs.Empty); return grid.SelectedRows[0].Index; }).ToArray();
                Assert.Equal(new[] { 2, 5, 2 }, found);

                ui.Get<ToolStripTextBox>("clSearchBox").Text = "weather";
                ui.Call("clSearch_Click", null, EventArgs.Empty);
                Assert.Equal("Search key 'weather' not found in channel name list.", ui.Messages.Single());
            }
        }

        [Fact]
        public void Edits_and_delete_change_the_list_that_export_writes()
        {
            using (UI ui = new UI()) {
                ui.Open();
                DataGridView grid = Get(ui);
                object[] edits = { "News Two", true, true, true, "Movies", "Eutelsat", "Italy" };
                int[] columns = { 5, 9, 10, 11, 12, 13, 14 };
                for (int i = 0; i < columns.Length; i++) {
                    grid[columns[i], 0].Value = edits[i];
                    ui.Call("channelGrid_CellEndEdit", grid, new DataGridViewCellEventArgs(columns[i], 0));
                }
                grid.Rows[1].Selected = true;
                ui.Call("channelMenu_Build", (byte)1);
                ui.Click("channelMenu_GridClick", "Delete");
                Assert.Equal("From STB: TV (3) | Radio (2)", ui.Get<ToolStripLabel>("clInfoLabel").Text);

                String text = Export(ui);
                Assert.Contains("1\t1\t1019\t28006\t1\tNews Two\t0\t0\t1\t1\t1\t2\t2\t2\r\n", text);
                Assert.DoesNotContain("Cinema HD", text);
            }
        }

        [Fact]
        public void Favorite_folders_and_channels_are_added_renamed_and_removed()
        {
            using (UI ui = new UI()) {
                ui.Open();
                DataGridView grid = Get(ui);
                TreeView fav = ui.Get<TreeView>("channelFav");

                // The new folder's edit ends unchanged, then folders are renamed.
                ui.Click("channelMenu_FavoritesClick", "Add New Folder");
                fav.SelectedNode.EndEdit(false);
                Assert.Equal("New Folder", new String(Module1.favFolderName(Module1.channelList, 1)));
                ui.Call("channelFav_AfterLabelEdit", fav, new NodeLabelEditEventArgs(fav.Nodes[1], "Sports"));
                ui.Call("channelFav_AfterLabelEdit", fav, new NodeLabelEditEventArgs(fav.Nodes[0], "Night"));
                grid.Rows[3].Selected = true;
                ui.Call("channelMenu_AddFavClick", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Sports") { Name = "1" }));
                Assert.Equal("Favorites (2)", ui.Get<ToolStripLabel>("clFavLabel").Text);
                Assert.Equal(new[] { "Night: News One, Radio Mare", "Sports: Telegiornale" }, Folders(fav));

                fav.SelectedNode = fav.Nodes[0].Nodes[0];
                ui.Click("channelMenu_FavoritesClick", "Remove this channel");
                fav.SelectedNode = fav.Nodes[1];
                ui.Click("channelMenu_FavoritesClick", "Remove this folder");
                Assert.Equal(new[] { "Night: Radio Mare" }, Folders(fav));
                Assert.EndsWith("[folders]\r\nNight\r\n[favorites]\r\n0\t2\t318\t5400\t9001\r\n", Export(ui));
            }
        }

        [Fact]
        public void The_51st_folder_and_the_201st_channel_of_a_folder_are_refused()
        {
            using (UI ui = new UI()) {
                ui.Open();
                DataGridView grid = Get(ui);
                TreeView fav = ui.Get<TreeView>("channelFav");
                for (int i = 1; i < 50; i++) {
                    Assert.Equal(i, Module1.favAddFolder(Module1.channelList, Module1.String2WCHAR("Folder " + i)));
                }
                for (int i = 2; i < 200; i++) {
                    Assert.True(Module1.favAddChannel(Module1.channelList, 1, 1, 1019, 28007, 0));
                }
                ui.Call("populateChannelFavorites");

                ui.Click("channelMenu_FavoritesClick", "Add New Folder");
                fav.SelectedNode.EndEdit(false);
                grid.Rows[0].Selected = true;
                ui.Call("channelMenu_AddFavClick", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Evening") { Name = "0" }));

                Assert.Equal(new[] { "Maximum of 50 favorite folders are allowed.\r\n", "Maximum of 200 channels per favorite folder.\r\n" }, ui.Messages.ToArray());
                Assert.Equal(50, fav.Nodes.Count);
                Assert.Equal(200, Module1.favChannelCount(Module1.channelList, 0));
            }
        }

        [Fact]
        public void Put_uploads_the_edited_list_and_a_later_get_brings_it_back()
        {
            using (UI ui = new UI()) {
                ui.Open();
                DataGridView grid = Get(ui);
                grid[5, 2].Value = "Radio Zwei";
                ui.Call("channelGrid_CellEndEdit", grid, new DataGridViewCellEventArgs(5, 2));
                ui.Call("clPut_Click", null, EventArgs.Empty);
                ui.WaitFor(() => ui.Box.Restarts == 1);
                Assert.Contains("Radio Zwei", System.Text.Encoding.UTF8.GetString(ui.Box.Channels));

                grid = Get(ui);
                Assert.Equal("Radio Zwei", grid[5, 2].Value);
                Assert.Equal(new[] { "The STB will reboot after channel list upload.\r\n\r\nContinue anyway?" }, ui.Messages.ToArray());
            }
        }
    }
}
