/*
 * Main window of a set-top-box remote-control client. It restores the saved window placement and
 * builds its menus from the button, script and box tables that Module1 holds. It switches between
 * a remote-control panel and a channel-list panel through a picture bar used as tabs. Key sends,
 * scripts, virtual-keyboard strings, screen captures, reboot and channel-list transfers run on a
 * worker thread guarded by threadRunning; while that flag is set, UI handlers refuse new work with
 * sound 2, and workers report back through Invoke on the delegate types at the end of the class.
 * The channel panel mirrors Module1.channelList into channelGrid and channelFav, and edits made in
 * either are written back through Module1 calls, so Export and Put carry them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace AZrctrl
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Upper bound for the tab number computed from a mouse position: tabBar_MouseMove and
        /// tabBar_MouseClick ignore any number above it.
        /// </summary>
        private static uint totalTabs = 2;
        /// <summary>
        /// 1 is the remote panel and 2 the channel panel. It is 0 until InitializeComponent2 calls
        /// tabBar_ChangeTab(1), so that first call has no panel to hide.
        /// </summary>
        private static uint activeTab = 0;

        // Tab currently highlighted by the mouse
        private static uint tabHover = 0;
        // Reentrance locks
        private static bool checkEnableSCLock = false;
        /// <summary>
        /// Each lock is set on entry to its own method and cleared before it returns, so a nested
        /// call made while that method is still running returns at once without doing anything.
        /// </summary>
        private static bool vkSendLock = false;
        private static bool rcommandLock = false;
        private static bool scriptRunLock = false;
        // Context menu currently built
        private static byte channelMenuShown = 0;

        /// <summary>
        /// Set true on the UI thread just before a worker starts (and by the worker on entry), and
        /// false on each exit path. While it is true, UI actions play sound 2 instead of starting
        /// more work.
        /// </summary>
        private bool threadRunning;
        /// <summary>
        /// Holds only the most recently started worker; each start replaces it.
        /// </summary>
        private Thread thread;

        /// <summary>
        /// Prefix for clInfoLabel naming where the list came from. It is set by
        /// loadChannelGridFromTempFile or by a successful import. While it is still null, string
        /// concatenation treats it as empty, so the label begins with the counts.
        /// </summary>
        private String chFrom;
        /// <summary>
        /// These counters are static because channelGrid_AddRow is static and is handed to
        /// Module1.channelListForEach as a function pointer.
        /// </summary>
        private static int chTVCount;
        private static int chRadioCount;

         /// <summary>
         /// Runs from the constructor after the designer's InitializeComponent, so every control
         /// already exists. A saved lastSize below 0 skips the restore and leaves the designer's
         /// size and start position. A lastSize of 1 means the window was last maximized.
         /// </summary>
         protected unsafe void InitializeComponent2()
        {
            // Appends the version read from Module1, so the caption becomes the designer title
            // followed by " - v" and the version text.
            Text = Text + " - v" + Module1.WCHAR2String(Module1.version);

            if (Module1.settings->lastSize >= 0) {
                // A saved corner that is negative, or at or past the limits
                // Module1.GetSystemMetrics returns for indices 59 and 60, is treated as off
                // screen. For example, with a limit of 1920 and a saved posX of 2000, the window
                // is reset to 50,50 at its minimum size, and lastSize 0 drops a saved maximized
                // state.
                if (Module1.settings->posX < 0 || Module1.settings->posY < 0 || Module1.settings->posX >= Module1.GetSystemMetrics(59) || Module1.settings->posY >= Module1.GetSystemMetrics(60)) {
                    Module1.settings->posX = 50;
                    Module1.settings->posY = 50;
                    Module1.settings->sizeW = MinimumSize.Width;
                    Module1.settings->sizeH = MinimumSize.Height;
                    Module1.settings->lastSize = 0;
                }
                StartPosition = FormStartPosition.Manual;
                // Width and Height are assigned after ClientSize, so the outer size ends up as
                // sizeW by sizeH, the same values MainForm_MoveResize stores.
                ClientSize = new Size(Module1.settings->sizeW, Module1.settings->sizeH);

                Top = Module1.settings->posY;
                Left = Module1.settings->posX;
                Width = Module1.settings->sizeW;
                Height = Module1.settings->sizeH;

                // Maximizing after the bounds are set leaves the restored position and size as the
                // normal bounds behind the maximized window.
                if (Module1.settings->lastSize == 1) {
                    WindowState = FormWindowState.Maximized;
                }
            }
            // Attached only after the restore, so the assignments above do not write back
            // half-applied bounds through Module1.settingsSetPlacement.
            Move += MainForm_MoveResize;
            Resize += MainForm_MoveResize;

            // The menus are built first, then the two panels. tabBar_ChangeTab(1) then enables
            // menuRemote and shows tabRemote, which the designer creates disabled and hidden.
            Initialize_MenuTab();
            Initialize_tabRC();
            Initialize_tabCL();

            tabBar_ChangeTab(1);
        }

        /// <summary>
        /// While the remote panel is visible and vkText lacks focus, every key is treated as a
        /// remote button and true is returned, so no control sees it. While vkText has focus, only
        /// Escape and Enter are taken, and other keys fall through to normal processing so typing
        /// works.
        /// </summary>
        protected override unsafe bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (tabRemote.Visible) {
                if (vkText.Focused) {
                    if (keyData == Keys.Escape) {
                        // Moving focus to groupCapture makes vkText fire Leave, which removes the
                        // mouse hooks added in vkText_Enter.
                        groupCapture.Focus();
                        return true;
                    }
                    if (keyData == Keys.Enter) {
                        groupCapture.Focus();
                        vkSend_Click(null, null);
                        return true;
                    }
                } else {
                    // With capture enabled, Space refreshes the screen picture instead of being
                    // looked up as a button.
                    if (keyData == Keys.Space && checkEnableSC.Checked) {
                        pictureSC_Refresh();
                    } else {
                        // Module1.rcButtonByKey maps the key to a button number. rcommand_Send ignores
                        // 0xff, so keys with no mapping are swallowed silently.
                        rcommand_Send((byte)Module1.rcButtonByKey(Module1.rcb, (uint)keyData));
                    }
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Runs on every move and resize after InitializeComponent2 attaches it, storing the
        /// current bounds and 1 for maximized or 0 otherwise.
        /// </summary>
        private unsafe void MainForm_MoveResize(object sender, EventArgs e)
        {
            Module1.settingsSetPlacement(Module1.settings, Top, Left, Width, Height, (WindowState == FormWindowState.Maximized) ? 1 : 0);
        }

        // Menus
        private void Initialize_MenuTab()
        {
            // Builds the box list, the shortcut and script menu, and the channel menu, then adds
            // the two fixed Help entries that menuHelp_Clicked matches by text.
            menuAZBox_Rebuild();
            menuRemote_Build();
            menuChannel_Rebuild();
            menuHelp.DropDownItems.Add("AZrctrl Webpage");
            menuHelp.DropDownItems.Add("About AZrctrl");

            // Both panels start at Y 59, which is the 24-pixel menuBar plus the 35-pixel tabBar
            // from the designer. Subtracting 82 from the height leaves room for those 59 pixels
            // and the 22-pixel status bar, with one pixel to spare. The anchors then keep the
            // panels sized as the window changes.
            tabRemote.Top = 59;
            tabRemote.Left = 0;
            tabRemote.Width = ClientSize.Width - 8;
            tabRemote.Height = ClientSize.Height - 82;
            tabRemote.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            tabChannel.Top = 59;
            tabChannel.Left = 0;
            tabChannel.Width = ClientSize.Width;
            tabChannel.Height = ClientSize.Height - 82;
            tabChannel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// Rebuilds the box menu from scratch. It checks the entry whose name equals the selected
        /// box, shows that box's name and second field in the status bar, turns screen capture off
        /// and points the shared connection at the selected box. It is called again after every box
        /// selection or manager dialog.
        /// </summary>
        private unsafe void menuAZBox_Rebuild()
        {
            String boxName;
            String selectedName = null;
            ToolStripMenuItem menuItem = null;

            menuAZBox.DropDownItems.Clear();
            menuAZBox.DropDownItems.Add("Add New STB...");
            menuAZBox.DropDownItems.Add("-");
            // selectedName is the name of the currently selected box and is used to check its
            // entry. A null here means no box is selected.
            selectedName = Module1.WCHAR2String(Module1.stbSelectedField(Module1.settings, 0));
            // Passing true restarts the Module1.stbEnumName enumeration. Each false call then yields
            // the next name until it returns null.
            Module1.stbEnumName(Module1.settings, true);
            while (true) {
                boxName = Module1.WCHAR2String(Module1.stbEnumName(Module1.settings, false));
                if (boxName == null)
                    break;
                menuItem = new ToolStripMenuItem();
                menuItem.Text = boxName;
                if (boxName == selectedName) {
                    menuItem.Checked = true;
                }
                menuAZBox.DropDownItems.Add(menuItem);
            }
            // More than two items means at least one box name followed the fixed "Add New STB..."
            // entry and its separator, so a second separator is added to keep "Exit" apart.
            if (menuAZBox.DropDownItems.Count > 2) {
                menuAZBox.DropDownItems.Add("-");
            }
            menuAZBox.DropDownItems.Add("Exit");

            if (selectedName != null) {
                statusConnection.Text = selectedName + " @ " + Module1.WCHAR2String(Module1.stbSelectedField(Module1.settings, 1));
                statusProgress.Visible = true;
            } else {
                statusConnection.Text = "";
                statusProgress.Visible = false;
            }
            statusTask.Text = "";

            // If capture was on, clearing it runs checkEnableSC_CheckedChanged, which puts back
            // the placeholder picture, so a newly selected box never shows the previous box's
            // screen.
            checkEnableSC.Checked = false;
            // Copies the selected box into Module1.azconn, the connection every worker uses, so
            // later sends and captures go to the newly selected box.
            Module1.boxSetAddress(Module1.azconn);
        }

        /// <summary>
        /// Builds the Remote menu once; unlike the other two menus, it is never cleared. Button
        /// names go under "Keyboard Shortcuts" in groups of 15, each further group nested inside a
        /// "More" item. The menu ends with "Reboot STB" and one item per script.
        /// </summary>
        private unsafe void menuRemote_Build()
        {
            ToolStripMenuItem menuItemParent = null;
            ToolStripMenuItem menuItem;
            ToolStripMenuItem menuItemMore = null;
            String itemName;
            String keyText = null;
            uint Count = 15; // Remote shortcut keys that appear as button on menu before 'More'
            uint MoreCount, Number;

            // Populate Shortcut menu group
            menuItemParent = new ToolStripMenuItem();
            menuItemParent.Text = "Keyboard Shortcuts";
            menuItemParent.DropDownItemClicked += menuRemote_ShortcutClicked;
            menuRemote.DropDownItems.Add(menuItemParent);

            // MoreCount counts down the items left in the current group. For example, with 40
            // buttons, "More" is added first, items 1 to 15 follow it at the top level, and Number
            // drops to 25. A second "More" is then added inside the first for items 16 to 30, and
            // Number drops to 10. Since 10 is not above 15, items 31 to 40 go into the second
            // "More". There the uint MoreCount wraps past 0 to uint.MaxValue, so no further group
            // is cut. With 15 buttons or fewer, the wrap happens on the first item and all of them
            // stay at the top level.
            MoreCount = 0;
            Number = Module1.rcButtonCount(Module1.rcb);
            // Passing true restarts Module1.rcButtonEnumName; each false call then yields the next
            // name, and null ends the loop, the same pattern used for boxes and scripts.
            Module1.rcButtonEnumName(Module1.rcb, true);
            while (true) {
                itemName = Module1.WCHAR2String(Module1.rcButtonEnumName(Module1.rcb, false));
                if (itemName == null)
                    break;

                // Add More 
                if (MoreCount == 0 && Number > Count) {
                    menuItemMore = new ToolStripMenuItem();
                    menuItemMore.Text = "More";
                    menuItemMore.DropDownItemClicked += menuRemote_ShortcutClicked;
                    // The "More" item is added before the group's buttons, so it heads the list it
                    // belongs to. Its own click handler sends the nested buttons through
                    // menuRemote_ShortcutClicked.
                    menuItemParent.DropDownItems.Add(menuItemMore);
                    MoreCount = Count;
                }

                // The displayed shortcut key is looked up from the button number
                // Module1.rcButtonByName finds for the name.
                keyText = Module1.WCHAR2String(Module1.rcButtonKeyText(Module1.rcb, Module1.rcButtonByName(Module1.rcb, Module1.String2WCHAR(itemName))));

                menuItem = new ToolStripMenuItem();
                menuItem.Text = itemName;
                menuItem.ShortcutKeyDisplayString = keyText;

                menuItemParent.DropDownItems.Add(menuItem);

                MoreCount--;
                if (MoreCount == 0) {
                    Number -= Count;
                    menuItemParent = menuItemMore;
                }
            }

            // Populate Reboot and Scripts
            menuRemote.DropDownItems.Add("-");
            menuRemote.DropDownItems.Add("Reboot STB");
            menuRemote.DropDownItems.Add("-");

            Module1.scriptEnumName(Module1.rcb, true);
            while (true) {
                itemName = Module1.WCHAR2String(Module1.scriptEnumName(Module1.rcb, false));
                if (itemName == null)
                    break;
                menuRemote.DropDownItems.Add(itemName);
            }
            // Four items means only "Keyboard Shortcuts", two separators and "Reboot STB" exist,
            // so no script name was added, and a hint item is shown instead.
            if (menuRemote.DropDownItems.Count == 4) {
                menuRemote.DropDownItems.Add("Scripts not found");
            }
        }

        /// <summary>
        /// Rebuilt on each column toggle so the check marks follow settings-&gt;clProvider and
        /// settings-&gt;clCountry. The submenu gets its own click handler; clicking the "Additional
        /// Columns" item itself reaches menuChannel_Clicked too, which returns early for it.
        /// </summary>
        private unsafe void menuChannel_Rebuild()
        {
            ToolStripMenuItem menuItem;
            ToolStripMenuItem menuItemAdd = null;

            menuChannel.DropDownItems.Clear();
            menuChannel.DropDownItems.Add("Import...");
            menuChannel.DropDownItems.Add("Export...");
            menuChannel.DropDownItems.Add("-");
            menuItemAdd = new ToolStripMenuItem();
            menuItemAdd.Text = "Additional Columns";
            menuItemAdd.DropDownItemClicked += menuChannel_Clicked;
            menuItem = new ToolStripMenuItem();
            menuItem.Text = "Show Provider";
            if (Module1.settings->clProvider != 0) {
                menuItem.Checked = true;
            }
            menuItemAdd.DropDownItems.Add(menuItem);
            menuItem = new ToolStripMenuItem();
            menuItem.Text = "Show Country";
            if (Module1.settings->clCountry != 0) {
                menuItem.Checked = true;
            }
            menuItemAdd.DropDownItems.Add(menuItem);
            menuChannel.DropDownItems.Add(menuItemAdd);
        }

        // AZBox MENU ACTIONS

        // STB Selection and Manager
        private unsafe void menuAZBox_Clicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Dispatches on the clicked item's text. Any non-empty text other than the two fixed
            // commands is taken as a box name.
            STBManagerForm stbManager = null;

            menuAZBox.DropDown.Close();

            // While a worker runs, the box cannot be changed, because menuAZBox_Rebuild would
            // repoint Module1.azconn under that worker. Sound 2 is played instead.
            if (!threadRunning) {
                if (e.ClickedItem.Text == "Add New STB...") {
                    stbManager = new STBManagerForm(Module1.settings);
                    stbManager.ShowDialog();
                    // The manager edits the same settings object. Rebuilding after the dialog
                    // closes picks up any box it added or selected.
                    stbManager.Dispose();
                    menuAZBox_Rebuild();
                } else if (e.ClickedItem.Text == "Exit") {
                    Application.Exit();
                } else if (e.ClickedItem.Text.Length > 0) {
                    Module1.stbSelect(Module1.settings, Module1.String2WCHAR(e.ClickedItem.Text));
                    menuAZBox_Rebuild();
                }
            } else {
                Module1.resPlaySound(2);
            }
        }

        // REMOTE ACTIONS
        private unsafe void menuRemote_Clicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Clicking the submenu parent also raises this event. Returning without closing the
            // drop-down keeps the submenu usable.
            if (e.ClickedItem.Text == "Keyboard Shortcuts") {
                return;
            }
            menuRemote.DropDown.Close();

            if (e.ClickedItem.Text == "Reboot STB") {
                if (!threadRunning) {
                    // threadRunning is set on the UI thread before Start, so a second request that
                    // arrives before the worker begins is already refused.
                    thread = new Thread(thread_RebootSTB);
                    threadRunning = true;
                    thread.Start();
                } else {
                    Module1.resPlaySound(2);
                }
            } else if (e.ClickedItem.Text == "Scripts not found") {
                MessageBox.Show("Create or edit rcscripts.txt file to automate operations.\nFile Format Sample:\n[Fox Channel]\n8\n3\nOK\n[Turn Off]\nSLEEP\n", "RC Scripting", MessageBoxButtons.OK, MessageBoxIcon.Information);

            } else if (e.ClickedItem.Text.Length > 0) {
                // Module1.scriptByName returns the script index for the name. script_Run ignores -1.
                script_Run(Module1.scriptByName(Module1.rcb, Module1.String2WCHAR(e.ClickedItem.Text)));
            }
        }

        private unsafe void menuRemote_ShortcutClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // "More" only opens the next nested group, so it sends nothing. Any other item is a
            // button name looked up again through Module1.rcButtonByName and sent through
            // rcommand_Send.
            if (e.ClickedItem.Text != "More") {
                menuRemote.DropDown.Close();
                rcommand_Send((byte)Module1.rcButtonByName(Module1.rcb, Module1.String2WCHAR(e.ClickedItem.Text)));
            }
        }

        // CHANNEL ACTIONS
        private unsafe void menuChannel_Clicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Text == "Additional Columns") {
                return;
            }
            menuChannel.DropDown.Close();

            if (e.ClickedItem.Text == "Import...") {
                channelFile_ImportExport(true);
            } else if (e.ClickedItem.Text == "Export...") {
                channelFile_ImportExport(false);
            } else {
                if (e.ClickedItem.Text == "Show Provider") {
                    // Flips the stored flag between 0 and 1. The menu is then rebuilt to move the
                    // check mark, and the grid is repopulated to show or hide the column.
                    Module1.settings->clProvider = (Module1.settings->clProvider != 0) ? 0 : 1;
                    menuChannel_Rebuild();
                    populateChannelGrid();
                } else if (e.ClickedItem.Text == "Show Country") {
                    Module1.settings->clCountry = (Module1.settings->clCountry != 0) ? 0 : 1;
                    menuChannel_Rebuild();
                    populateChannelGrid();
                }
            }
        }

        // HELP ACTIONS
        private void menuHelp_Clicked(object sender, ToolStripItemClickedEventArgs e)
        {
            AboutForm aboutForm = null;

            menuHelp.DropDown.Close();

            if (e.ClickedItem.Text == "AZrctrl Webpage") {
                Process.Start("http://azrctrl.example");
            } else if (e.ClickedItem.Text == "About AZrctrl") {
                // Modal dialog, disposed as soon as it closes.
                aboutForm = new AboutForm();
                aboutForm.ShowDialog();
                aboutForm.Dispose();
            }
        }


        // INTERFACE TAB
        private void tabBar_MouseMove(object sender, MouseEventArgs e)
        {
            // Maps the pointer to a tab. The bar is hit only between Y 6 and 29 and from X 8. Each
            // tab is 180 pixels wide: X 187 gives (179/180)+1 = 1, X 200 gives (192/180)+1 = 2,
            // and anything outside that band gives 0.
            uint tabHighlight;
            uint tabHoverOver;

            tabHoverOver = 0;
            if (e.Y > 5 && e.Y < 30 && e.X > 7) {
                tabHoverOver = (uint)(e.X - 8) / 180 + 1;
            }

            // A hover image is shown only when the pointer is over a real tab other than the
            // active one. Re-entering the same tab leaves the image alone because tabHover already
            // matches.
            if (tabHoverOver > 0 && tabHoverOver <= totalTabs && tabHoverOver != activeTab) {
                if (tabHoverOver != tabHover) {
                    tabHover = tabHoverOver;
                    // The previous bar image is disposed before a new one is fetched, since each
                    // branch below replaces it.
                    if (tabBar.Image != null) {
                        tabBar.Image.Dispose();
                    }

                    tabHighlight = activeTab;
                    // Image 12 is used when tab 1 is active and tab 2 is under the pointer, and
                    // image 14 for the reverse. Any other tab number would leave no replacement.
                    if (tabHighlight == 1) {
                        if (tabHover == 2) {
                            tabBar.Image = Module1.resourceGetImage(12, 0);
                        }
                    } else if (tabHighlight == 2) {
                        if (tabHover == 1) {
                            tabBar.Image = Module1.resourceGetImage(14, 0);
                        }
                    }
                }
            } else if (tabHover > 0) {
                tabHover = 0;
                if (tabBar.Image != null) {
                    tabBar.Image.Dispose();
                }

                tabHighlight = activeTab;
                if (tabHighlight == 1) {
                    tabBar.Image = Module1.resourceGetImage(11, 0);
                } else if (tabHighlight == 2) {
                    tabBar.Image = Module1.resourceGetImage(13, 0);
                }
            }
        }

        private void tabBar_MouseLeave(object sender, EventArgs e)
        {
            // Reuses the move handler with point 0,0, which maps to tab 0 and so takes the branch
            // that clears any hover image.
            tabBar_MouseMove(sender, new MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 0, 0, 0));
        }

        private void tabBar_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            uint tabClicked;

            // Tab changes are refused while a worker runs, so the menus of the visible panel stay
            // in place until the worker ends.
            if (threadRunning) {
                Module1.resPlaySound(2);
                return;
            }
            tabClicked = 0;
            if (e.Y > 5 && e.Y < 30 && e.X > 7) {
                tabClicked = (uint)(e.X - 8) / 180 + 1;
                if (tabClicked > 0 && tabClicked <= totalTabs && tabClicked != activeTab) {
                    tabBar_ChangeTab(tabClicked);
                }
            }
        }

        /// <summary>
        /// Hides the current panel and disables its menu, then shows the requested panel and
        /// enables its menu, so only the visible panel's menu can be used. activeTab is updated
        /// last, and the hover logic compares against it from then on.
        /// </summary>
        private void tabBar_ChangeTab(uint Tab)
        {
            //Hide active SubForm
            switch (activeTab) {
                case 1:
                    menuRemote.Enabled = false;
                    tabRemote.Visible = false;
                    break;
                case 2:
                    menuChannel.Enabled = false;
                    tabChannel.Visible = false;
                    break;
            }

            if (tabBar.Image != null) {
                tabBar.Image.Dispose();
            }

            // Change to desired tab
            switch (Tab) {
                case 1:
                    tabBar.Image = Module1.resourceGetImage(11, 0);
                    menuRemote.Enabled = true;
                    tabRemote.Visible = true;
                    break;
                case 2:
                    tabBar.Image = Module1.resourceGetImage(13, 0);
                    menuChannel.Enabled = true;
                    tabChannel.Visible = true;
                    break;
            }

            activeTab = Tab;
        }


        // RC TAB 
        private void Initialize_tabRC()
        {
            // ComboBox VKTYPE / picture capture default image
            for (int i = 0; i < 9; i++) { vkType.Items.Add(""); }
            // The nine items are blank because vkType_DrawItem paints each one from image set 4.
            // The selected index is the character set passed to Module1.vkSetHasChar and
            // thread_VKSend. Setting it here already fires vkType_SelectedIndexChanged, which
            // filters the still empty text.
            vkType.SelectedIndex = 4;
            // Placeholder image. Enabled true is used as the picture-is-current mark that
            // pictureSC_Outdate and checkAutomaticSC_CheckedChanged test.
            pictureSC.Image = Module1.resourceGetImage(3, 0);
            pictureSC.Enabled = true;
        }

        // picturebox
        private void checkEnableSC_CheckedChanged(object sender, System.EventArgs e)
        {
            // While a worker runs, the user's toggle is undone and sound 2 is played. With capture
            // on, its buttons are enabled and a capture starts at once. With capture off, the
            // buttons are disabled and the placeholder comes back.
            if (!checkEnableSCLock) {
                if (threadRunning) {
                    checkEnableSCLock = true;
                    // Flipping the box raises CheckedChanged again. The lock makes that nested
                    // call do nothing, so the undo is not itself undone.
                    checkEnableSC.Checked = (checkEnableSC.Checked) ? false : true;
                    Module1.resPlaySound(2);
                    checkEnableSCLock = false;
                    return;
                }

                if (checkEnableSC.Checked) {
                    buttonRefreshSC.Enabled = true;
                    buttonSaveSC.Enabled = true;
                    checkAutomaticSC.Enabled = true;
                    pictureSC_Refresh();
                } else {
                    buttonRefreshSC.Enabled = false;
                    buttonSaveSC.Enabled = false;
                    checkAutomaticSC.Enabled = false;

                    if (pictureSC.Image != null) {
                        pictureSC.Image.Dispose();
                    }
                    // Enabled is reset to true so a later outdated mark can be drawn again.
                    pictureSC.Image = Module1.resourceGetImage(3, 0);
                    pictureSC.Enabled = true;
                }
            }
        }

        private void buttonRefreshSC_Click(object sender, System.EventArgs e)
        {
            pictureSC_Refresh();
        }

        private void buttonSaveSC_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog sfd = null;

            sfd = new SaveFileDialog();
            sfd.Title = "Save Image File";
            sfd.Filter = "Png Image|*.png|Jpeg Image|*.jpg|Gif Image|*.gif|Bitmap Image|*.bmp";
            // FilterIndex is 1-based and follows the filter order above, so 1 saves PNG, 2 JPEG, 3
            // GIF and 4 BMP. The saved image includes any outdated text drawn onto it.
            if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName != "") {
                switch (sfd.FilterIndex) {
                    case 1:
                        pictureSC.Image.Save(sfd.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                    case 2:
                        pictureSC.Image.Save(sfd.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                        break;
                    case 3:
                        pictureSC.Image.Save(sfd.FileName, System.Drawing.Imaging.ImageFormat.Gif);
                        break;
                    case 4:
                        pictureSC.Image.Save(sfd.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                        break;
                }
            }
        }

        private void checkAutomaticSC_CheckedChanged(object sender, System.EventArgs e)
        {
            // Turning on automatic refresh while the picture is marked outdated (Enabled false)
            // captures immediately, so the picture does not stay stale.
            if (checkAutomaticSC.Checked == true && pictureSC.Enabled == false) {
                pictureSC_Refresh();
            }
        }

        // vkSend
        private void vkType_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Each blank item is drawn as image e.Index of set 4, 59 by 13 pixels, one pixel
            // inside its bounds. Indexes outside 0 to 8, such as -1 for no item, draw nothing.
            if (e.Index >= 0 && e.Index < 9) { e.Graphics.DrawImage(Module1.resourceGetImage(4, e.Index), e.Bounds.Left + 1, e.Bounds.Top + 1, 59, 13); }
        }

        private void vkType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Passing 0 takes the filtering branch of vkBox_ValidateKey, which removes characters
            // the newly selected set cannot type.
            vkBox_ValidateKey(0);
            vkText.Focus();
        }

        /// <summary>
        /// Highlights the input and hooks MouseDown on the surrounding controls, so clicking
        /// anywhere else moves focus away and triggers vkText_Leave. vkText_Leave removes the same
        /// handlers; if the two lists ever differ, handlers pile up on each visit.
        /// </summary>
        private void vkText_Enter(object sender, EventArgs e)
        {
            vkText.BackColor = System.Drawing.Color.LightGreen;
            vkType.BackColor = System.Drawing.Color.LightGreen;

            menuBar.MouseDown += vkText_ForceLoseFocus;
            tabBar.MouseDown += vkText_ForceLoseFocus;
            tabRemote.MouseDown += vkText_ForceLoseFocus;
            pictureSC.MouseDown += vkText_ForceLoseFocus;
            pictureRC.MouseDown += vkText_ForceLoseFocus;
            panelSCVK.MouseDown += vkText_ForceLoseFocus;
            groupCapture.MouseDown += vkText_ForceLoseFocus;
            groupVK.MouseDown += vkText_ForceLoseFocus;
            statusBar.MouseDown += vkText_ForceLoseFocus;
        }

        private void vkText_Leave(object sender, EventArgs e)
        {
            vkType.BackColor = System.Drawing.Color.White;
            vkText.BackColor = System.Drawing.Color.White;

            menuBar.MouseDown -= vkText_ForceLoseFocus;
            tabBar.MouseDown -= vkText_ForceLoseFocus;
            tabRemote.MouseDown -= vkText_ForceLoseFocus;
            pictureSC.MouseDown -= vkText_ForceLoseFocus;
            pictureRC.MouseDown -= vkText_ForceLoseFocus;
            panelSCVK.MouseDown -= vkText_ForceLoseFocus;
            groupCapture.MouseDown -= vkText_ForceLoseFocus;
            groupVK.MouseDown -= vkText_ForceLoseFocus;
            statusBar.MouseDown -= vkText_ForceLoseFocus;
        }

        private void vkText_ForceLoseFocus(object sender, MouseEventArgs e)
        {
            groupCapture.Focus();
        }

        private void vkText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters below 32, such as backspace, pass untouched. A printable character that
            // vkBox_ValidateKey rejects is dropped and sound 2 is played.
            if (e.KeyChar >= 32 && !vkBox_ValidateKey((sbyte)e.KeyChar)) {
                Module1.resPlaySound(2);
                e.Handled = true;
                e.KeyChar = '\0';
            }
        }

        /// <summary>
        /// A positive keyChar checks that one character against the set selected in vkType. Zero or
        /// less rewrites vkText.Text with only the characters the set contains, then returns true.
        /// For example, with a set lacking '#', "a#b" becomes "ab".
        /// </summary>
        private unsafe bool vkBox_ValidateKey(sbyte keyChar)
        {
            // Try to validate keyChar, if not then filter invalid chars from textbox
            if (keyChar > 0) {
                return Module1.vkSetHasChar(Module1.rcb, vkType.SelectedIndex, keyChar);
            }
            String validText = "";
            for (int i = 0; i < vkText.Text.Length; i++) {
                if (Module1.vkSetHasChar(Module1.rcb, vkType.SelectedIndex, (sbyte)vkText.Text[i])) {
                    validText += vkText.Text[i];
                }
            }
            vkText.Text = validText;
            return true;
        }

        private void vkSend_Click(object sender, System.EventArgs e)
        {
            // Both the lock and threadRunning gate the start. The selected set index is boxed and
            // passed to thread_VKSend as its start argument.
            if (vkSendLock) { return; }
            vkSendLock = true;

            if (!threadRunning) {
                thread = new Thread(thread_VKSend);
                threadRunning = true;
                thread.Start(vkType.SelectedIndex);
            } else {
                Module1.resPlaySound(2);
            }
            vkSendLock = false;
        }

        // RC Layout
        private unsafe void pictureRC_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int DestY;
            // Converts a form point to image coordinates, allowing for the image being centred in
            // the box. For example, a 170-pixel box holding a 160-pixel image gives an offset of
            // 5, so e.X 5 becomes DestX 0.
            int DestX = e.X - (pictureRC.Width - pictureRC.Image.Width) / 2;
            DestY = e.Y - (pictureRC.Height - pictureRC.Image.Height) / 2;

            // Module1.rcButtonAt returns 255 where there is no button. The hand cursor shows only
            // over real buttons.
            if (DestX >= 0 && DestX < pictureRC.Image.Width && DestY >= 0 && DestY < pictureRC.Image.Height && Module1.rcButtonAt(Module1.rcb, DestX, DestY) != 255) {
                // The cursor is changed only when it differs from the wanted one, which avoids
                // reassigning it on every move.
                if (pictureRC.Cursor == Cursors.Default) {
                    pictureRC.Cursor = Cursors.Hand;
                }
                return;
            }
            if (pictureRC.Cursor == Cursors.Hand) {
                pictureRC.Cursor = Cursors.Default;
            }
        }

        private unsafe void pictureRC_MouseClick(object sender, MouseEventArgs e)
        {
            int DestY;
            int DestX = e.X - (pictureRC.Width - pictureRC.Image.Width) / 2;
            DestY = e.Y - (pictureRC.Height - pictureRC.Image.Height) / 2;

            if (DestX >= 0 && DestX < pictureRC.Image.Width && DestY >= 0 && DestY < pictureRC.Image.Height) {
                // Outside a button, Module1.rcButtonAt gives 255. Cast to byte, that is 0xff,
                // which rcommand_Send ignores.
                rcommand_Send((byte)Module1.rcButtonAt(Module1.rcb, DestX, DestY));
            }
        }

        // RC Dynamics
        private void pictureSC_Refresh()
        {
            // Unlike the other starters, a busy worker makes this return silently, with no sound.
            if (!threadRunning) {
                thread = new Thread(thread_ScreenCapture);
                threadRunning = true;
                thread.Start();
            }
        }

        /// <summary>
        /// Draws a red warning onto the current image itself, then clears Enabled as the outdated
        /// mark, so the warning is drawn only once. PosX centres the text roughly: on a 720-pixel
        /// image it starts at 360 - 185 = 175.
        /// </summary>
        private void pictureSC_Outdate()
        {
            Graphics g = null;
            Font font = null;

            if (pictureSC.Enabled) {
                int PosY = 10;
                int PosX = pictureSC.Image.Width / 2 - 185;
                g = Graphics.FromImage(pictureSC.Image);
                font = new Font("Arial", 16);
                TextRenderer.DrawText(g, "THIS SCREEN MAY BE OUTDATED", font, new Point(PosX, PosY), Color.Red, Color.Transparent);
                pictureSC.Refresh();
                pictureSC.Enabled = false;
                font.Dispose();
                g.Dispose();
            }
        }

        /// <summary>
        /// Shows the capture just fetched. Enabled true clears the outdated mark.
        /// </summary>
        private unsafe void pictureSC_Update()
        {
            // Runs on the UI thread through Invoke from thread_ScreenCapture. The old image is
            // disposed before Module1.boxScreenImage supplies the fresh capture.
            if (pictureSC.Image != null) {
                pictureSC.Image.Dispose();
            }
            pictureSC.Image = Module1.boxScreenImage(Module1.azconn);
            pictureSC.Enabled = true;
        }

        // RC Communications
        private unsafe void rcommand_Send(byte button)
        {
            // 0xff means no button, so nothing is sent and no sound is played. A real button while
            // busy plays sound 2.
            if (rcommandLock) { return; }
            rcommandLock = true;

            if (button != 0xff) {
                if (!threadRunning) {
                    thread = new Thread(thread_RemoteCommand);
                    threadRunning = true;
                    // The worker receives the command value from Module1.rcButtonCode, not the raw
                    // button number.
                    thread.Start(Module1.rcButtonCode(Module1.rcb, button));
                } else {
                    Module1.resPlaySound(2);
                }
            }
            rcommandLock = false;
        }

        // Scripting
        private void script_Run(int scriptIndex)
        {
            // -1 from Module1.scriptByName means no such script, so nothing starts. The index is
            // boxed as the worker's start argument.
            if (scriptRunLock) { return; }
            scriptRunLock = true;

            if (scriptIndex != -1) {
                if (!threadRunning) {
                    thread = new Thread(thread_ScriptRun);
                    threadRunning = true;
                    thread.Start(scriptIndex);
                } else { 
                    Module1.resPlaySound(2);
                }
            }
            scriptRunLock = false;
        }


        // CHANNEL GRID TAB
        private void Initialize_tabCL()
        {
            cgCountry.DropDownWidth = 120;
            cgGenre.DropDownWidth = 120;
            cgProvider.DropDownWidth = 120;
            // Mono lays out a tool strip text box without AutoSize 0 wide, so keep the designer's size.
            clSearchBox.TextBox.MinimumSize = clSearchBox.Size;

            // Load imported channel list file from AZBox or empty
            populateChannelGrid();
        }

        // channelGrid
        public unsafe void loadChannelGridFromTempFile()
        {
            // A null file name makes Module1.chlRead read the list just downloaded from the box.
            if (Module1.chlRead(Module1.channelList, null)) {
                // Labels the counts as coming from the box. The grid is then rebuilt from the list
                // that Module1.chlRead just filled.
                chFrom = "From STB: ";
                populateChannelGrid();
            } else {
                MessageBox.Show("Import channel list data error:\r\n" + Module1.chlErrorText(Module1.channelList), "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Columns 4, 6 and 7 hold raw values, and only their display is swapped for an image. Type
        /// 2, which channelGrid_AddRow counts as radio, gets image 7 and any other type image 8.
        /// Paid true gets image 5. Tuner 0 gets image 9 and any other tuner image 10.
        /// </summary>
        private void channelGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            String valueText = null;

            if (e.ColumnIndex == 4) {
                // Type
                valueText = e.Value.ToString();
                e.Value = (valueText == "2") ? Module1.resourceGetImage(7, 0) : Module1.resourceGetImage(8, 0);
            } else if (e.ColumnIndex == 6) {
                // Paid
                valueText = e.Value.ToString();
                e.Value = (valueText == "True") ? Module1.resourceGetImage(5, 0) : Module1.resourceGetImage(6, 0);
            } else if (e.ColumnIndex == 7) {
                // Tuner
                valueText = e.Value.ToString();
                e.Value = (valueText == "0") ? Module1.resourceGetImage(9, 0) : Module1.resourceGetImage(10, 0);
            }
        }

        private void channelGrid_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = null;
            if (e.Button == MouseButtons.Right) {
                hit = channelGrid.HitTest(e.X, e.Y);
                if (hit.Type == DataGridViewHitTestType.Cell) {
                    // Right-clicking an unselected row selects it alone first, so the menu acts on
                    // the row under the pointer. The menu handlers read SelectedRows[0].
                    if (!channelGrid.Rows[hit.RowIndex].Selected) {
                        // Mono keeps other rows selected despite MultiSelect off.
                        channelGrid.ClearSelection();
                        channelGrid.Rows[hit.RowIndex].Selected = true;
                    }
                    channelMenu_Build(1);
                    channelMenu.Show((Control)sender, e.X, e.Y);
                }
            }
        }

        private void channelFav_MouseDown(object sender, MouseEventArgs e)
        {
            TreeViewHitTestInfo hit = null;
            if (e.Button == MouseButtons.Right) {
                // A root node is a folder and gets menu 3, a child node is a favourite channel and
                // gets menu 4, and empty space gets menu 2. The node is selected first, because
                // the handlers act on SelectedNode.
                hit = channelFav.HitTest(e.X, e.Y);
                if (hit.Node != null) {
                    if (hit.Node != channelFav.SelectedNode)
                        channelFav.SelectedNode = hit.Node;
                    if (hit.Node.Parent == null) {
                        channelMenu_Build(3);
                        channelMenu.Show((Control)sender, e.X, e.Y);
                    } else {
                        channelMenu_Build(4);
                        channelMenu.Show((Control)sender, e.X, e.Y);
                    }
                } else {
                    channelMenu_Build(2);
                    channelMenu.Show((Control)sender, e.X, e.Y);
                }
            }
        }

        // channelFav
        private void channelFav_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Only folder names can be edited; channel labels come from the list and are rebuilt
            // from it.
            if (e.Node.Parent != null) {
                e.CancelEdit = true;
            }
        }

        private unsafe void channelFav_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // "new" marks a node just made by Add New Folder. Its Name becomes the folder index
            // returned by Module1.favAddFolder, and later handlers parse it back with Int32.Parse.
            if (e.Node.Name == "new") {
                char* name;
                int newIndex;
                // Label is null when the edit is cancelled or leaves the text unchanged, so a new
                // folder then takes its current text, "New Folder". A rename with a null Label
                // changes nothing.
                if (e.Label != null) {
                    name = Module1.String2WCHAR(e.Label);
                } else {
                    name = Module1.String2WCHAR(e.Node.Text);
                }
                newIndex = Module1.favAddFolder(Module1.channelList, name);
                if (newIndex >= 0) {
                    e.Node.Name = "" + newIndex;
                } else {
                    // A negative index from Module1.favAddFolder means the folder was not added,
                    // so the node is removed and the folder limit is reported.
                    e.Node.Remove();
                    MessageBox.Show("Maximum of " + chList_st.FAV_MAX + " favorite folders are allowed.\r\n", "Add Favorite Folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            } else {
                if (e.Label != null) {
                    Module1.favRenameFolder(Module1.channelList, Int32.Parse(e.Node.Name), Module1.String2WCHAR(e.Label));
                }
            }
        }

        // channelTool
        private void clSearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) {
                clSearch_Click(null, null);
                // Suppressing the key stops the Return from reaching the text box after the search
                // runs.
                e.SuppressKeyPress = true;
            }
        }

        private void clSearch_Click(object sender, EventArgs e)
        {
            int startIndex;
            int index;
            String searchKey = null;
            String channelName = null;
            bool Found = false;

            // Searches names in column 5 case-insensitively, starting after the selected row and
            // wrapping round, so repeated searches step through every match. For example, with 10
            // rows and row 9 selected, startIndex 10 wraps to 0. The loop ends after each row has
            // been checked once. An empty search text matches the first row checked, because
            // IndexOf of an empty string returns 0.
            if (channelGrid.Rows.Count == 0) {
                return;
            }

            if (channelGrid.SelectedRows.Count > 0) {
                startIndex = channelGrid.SelectedRows[0].Index + 1;
            } else {
                startIndex = 0;
            }
            if (startIndex == channelGrid.Rows.Count) {
                startIndex = 0;
            }
            index = startIndex;

            searchKey = clSearchBox.Text.ToLower();
            do {
                channelName = channelGrid[5, index].Value.ToString();
                if (channelName.IndexOf(searchKey, 0, StringComparison.InvariantCultureIgnoreCase) >= 0) {
                    channelGrid.ClearSelection();
                    channelGrid.Rows[index].Selected = true;
                    // Scrolls the match into view, since selecting a row alone does not.
                    channelGrid.FirstDisplayedScrollingRowIndex = index;
                    Found = true;
                    break;
                }
                index++;
                if (index == channelGrid.Rows.Count) {
                    index = 0;
                }
            }
            while (index != startIndex);

            if (!Found) {
                MessageBox.Show("Search key '" + clSearchBox.Text + "' not found in channel name list.", "Search", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private unsafe void clGet_Click(object sender, EventArgs e)
        {
            if (!threadRunning) {
                // The list and the grid are emptied before the download starts, so the grid never
                // shows the old list beside the new one. On success, thread_ChannelListGetPut
                // reloads it through loadChannelGridFromTempFile.
                Module1.channelListClear(Module1.channelList);
                populateChannelGrid();
                thread = new Thread(thread_ChannelListGetPut);
                threadRunning = true;
                thread.Start(0);
            } else {
                Module1.resPlaySound(2);
            }
        }

        private unsafe void clPut_Click(object sender, EventArgs e)
        {
            // Ends an editing (if any)
            channelGrid.EndEdit();

            if (!threadRunning) {
                if (MessageBox.Show("The STB will reboot after channel list upload.\r\n\r\nContinue anyway?", "Put Channel List to STB", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    // A null file name makes Module1.chlWrite write the temporary file that the
                    // worker uploads.
                    if (Module1.chlWrite(Module1.channelList, null)) {
                        thread = new Thread(thread_ChannelListGetPut);
                        threadRunning = true;
                        // Start argument 1 selects the put path of thread_ChannelListGetPut.
                        thread.Start(1);
                    } else {
                        MessageBox.Show("Error creating temporary file to upload.", "Put Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            } else {
                Module1.resPlaySound(2);
            }
        }

        private unsafe void channelFile_ImportExport(bool import)
        {
            SaveFileDialog sfd = null;
            OpenFileDialog ofd = null;

            // Import and export are both refused while a worker runs, because a worker may be
            // reloading or uploading the same list.
            if (!threadRunning) {
                if (import) {
                    ofd = new OpenFileDialog();
                    ofd.Title = "Import AZBox Channel File";
                    ofd.Filter = "Channel data file|*.chl";
                    if (ofd.ShowDialog() == DialogResult.OK && ofd.FileName != "") {
                        // The old list is cleared before reading. After a failed import the grid
                        // shows whatever Module1.chlRead left behind.
                        Module1.channelListClear(Module1.channelList);
                        if (Module1.chlRead(Module1.channelList, ofd.FileName)) {
                            chFrom = "Import (" + Path.GetFileName(ofd.FileName) + "): ";
                        } else {
                            MessageBox.Show("Import channel list data error:\r\n" + Module1.chlErrorText(Module1.channelList), "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // Load imported channel list file
                        populateChannelGrid();
                    }
                } else {
                    // End current edition of cell (if any)
                    channelGrid.EndEdit();

                    // A list of size 0 means nothing is loaded, so there is nothing to export.
                    if (Module1.channelList->size != 0) {
                        sfd = new SaveFileDialog();
                        sfd.Title = "Export AZBox Channel File";
                        // Default file name offered in the save dialog.
                        sfd.FileName = "AZrctrl.chl";
                        sfd.Filter = "Channel data file|*.chl";
                        if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName != "") {
                            if (!Module1.chlWrite(Module1.channelList, sfd.FileName)) {
                                MessageBox.Show("Export channel list data error:\r\n" + Module1.chlErrorText(Module1.channelList), "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    } else {
                        MessageBox.Show("Channel list data not loaded.", "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            } else {
                Module1.resPlaySound(2);
            }
        }

        // channel fill data (channelGrid, clInfoLabel, clTVCount, clRadioCount, clHasChanged, clFavorites)
        public unsafe void populateChannelGrid()
        {
            // Rebuilds the grid, the three combo columns and the favourites tree from
            // Module1.channelList. An empty list disables the channel controls and shows the
            // not-loaded text. It is called after every load, import, clear and column toggle.
            int Count;
            String name;

            // Clear all channel grid
            channelGrid.Rows.Clear();
            cgCountry.Items.Clear();
            cgGenre.Items.Clear();
            cgProvider.Items.Clear();

            // Switch off Provider and Country columns
            channelGrid.Columns[13].Visible = (Module1.settings->clProvider != 0) ? true : false;
            channelGrid.Columns[14].Visible = (Module1.settings->clCountry != 0) ? true : false;

            // Channels
            if (Module1.channelList->size != 0) {
                // Cell values in these columns are names, and a combo cell's value must appear
                // among its column's items. The item lists are therefore filled before any row is
                // added: an empty entry first, then each name by index.
                cgCountry.Items.Add("");
                Count = (int)Module1.countryCount(Module1.channelList);
                for (int i = 0; i < Count; i++) {
                    name = new String(Module1.countryNameAt(Module1.channelList, i));
                    cgCountry.Items.Add(name);
                }

                // Combo Box GenreId
                cgGenre.Items.Add("");
                Count = (int)Module1.genreCount(Module1.channelList);
                for (int i = 0; i < Count; i++) {
                    name = new String(Module1.genreNameAt(Module1.channelList, i));
                    cgGenre.Items.Add(name);
                }

                // Combo Box ProviderId
                cgProvider.Items.Add("");
                Count = (int)Module1.providerCount(Module1.channelList);
                for (int i = 0; i < Count; i++) {
                    name = new String(Module1.providerNameAt(Module1.channelList, i));
                    cgProvider.Items.Add(name);
                }

                clPut.Enabled = true;
                clSearchLabel.Enabled = true;
                clSearchBox.Enabled = true;
                clSearch.Enabled = true;
                clFavLabel.Enabled = true;
                channelGrid.Enabled = true;
                clInfoLabel.Enabled = true;
                channelFav.Enabled = true;

                // Channels on channelGrid
                chTVCount = 0;
                chRadioCount = 0;
                Module1.channelListForEach(Module1.channelList, channelGrid, &channelGrid_AddRow);
                // Adding rows selects the first one. Clearing the selection lets a search start at
                // row 0 and avoids showing a row as chosen.
                channelGrid.ClearSelection();
                clInfoLabel.Text = chFrom + "TV (" + chTVCount + ") | Radio (" + chRadioCount + ")";
            } else {
                clInfoLabel.Text = "Channel list not loaded";
                clFavLabel.Text = "Favorites (0)";
                clPut.Enabled = false;
                clSearchLabel.Enabled = false;
                clSearchBox.Enabled = false;
                clSearch.Enabled = false;
                clInfoLabel.Enabled = false;
                clFavLabel.Enabled = false;
                channelGrid.Enabled = false;
                channelFav.Enabled = false;
            }
            // Runs in both branches, so the tree and its label always match the list, including an
            // empty one.
            populateChannelFavorites();
        }

        /// <summary>
        /// Each folder is a root node named by its index, holding its channels named by their
        /// index in the folder.
        /// </summary>
        private unsafe void populateChannelFavorites()
        {
            TreeNode folder;
            TreeNode channel;
            chRow_st* row;
            int Count = Module1.favFolderCount(Module1.channelList);

            // BeginUpdate and EndUpdate hold off redrawing while every node is recreated.
            channelFav.BeginUpdate();
            channelFav.Nodes.Clear();
            for (int i = 0; i < Count; i++) {
                folder = new TreeNode(new String(Module1.favFolderName(Module1.channelList, i)), 0, 0);
                // The folder index and the channel position are stored as node names.
                // channelFav_AfterLabelEdit and channelMenu_FavoritesClick parse them back, so any
                // change to the list's order needs this rebuild.
                folder.Name = "" + i;
                for (int j = 0; j < Module1.favChannelCount(Module1.channelList, i); j++) {
                    row = Module1.favChannel(Module1.channelList, i, j);
                    // Image 1 is tv and 2 is radio.
                    channel = new TreeNode(new String(row->name), (row->type == 2) ? 2 : 1, (row->type == 2) ? 2 : 1);
                    channel.Name = "" + j;
                    folder.Nodes.Add(channel);
                }
                channelFav.Nodes.Add(folder);
            }
            channelFav.ExpandAll();
            channelFav.EndUpdate();
            // The count shown is the number of folders, not channels.
            clFavLabel.Text = "Favorites (" + Count + ")";
        }

        /// <summary>
        /// Writes an edited cell back into the list, so Export and Put carry it. Columns 0 to 3
        /// identify the channel.
        /// </summary>
        private unsafe void channelGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The column index is passed as the field number, so it is the designer's column Index
            // that matters. User reordering changes only display order and leaves these numbers
            // alone. A cleared cell is sent as an empty string. Columns 0 to 3 are narrowed to
            // byte and ushort to name the channel.
            DataGridViewRow row = channelGrid.Rows[e.RowIndex];
            object value = row.Cells[e.ColumnIndex].Value;

            Module1.channelSetField(Module1.channelList, (byte)Int32.Parse(row.Cells[0].Value.ToString()), (ushort)Int32.Parse(row.Cells[1].Value.ToString()), (ushort)Int32.Parse(row.Cells[2].Value.ToString()), (ushort)Int32.Parse(row.Cells[3].Value.ToString()), e.ColumnIndex, Module1.String2WCHAR((value == null) ? "" : value.ToString()));
        }

        /// <summary>
        /// Called by Module1.channelListForEach with the grid and one channel at a time. The value
        /// array must follow the 15 designer columns in order: key fields, type, name, paid, tuner,
        /// network, HD, skip, lock, genre, provider and country.
        /// </summary>
        public static unsafe void channelGrid_AddRow(DataGridView chGrid, chRow_st* chRow)
        {
            String displayText;
            String networkName;
            String providerName;
            String countryName;
            String genreName;

            networkName = new String(chRow->network);
            displayText = new String(chRow->name);
            // Genre, provider and country are stored as ids and resolved to names here, which
            // channelGrid_CellFormatting leaves as text and the combo columns match against their
            // items.
            genreName = new String(Module1.genreNameById(Module1.channelList, chRow->genreId));
            providerName = new String(Module1.providerNameById(Module1.channelList, chRow->provId));
            countryName = new String(Module1.countryNameById(Module1.channelList, chRow->cntryId));

            object[] s = {
                chRow->netIndex,
                (uint)chRow->netId,
                (uint)chRow->tpId,
                (uint)chRow->srvId,
                (uint)chRow->type,
                displayText,
                (chRow->paid != 0),
                chRow->tunerId,
                networkName,
                (chRow->hd != 0),
                (chRow->skip != 0),
                (chRow->locked != 0),
                genreName,
                providerName,
                countryName };
            chGrid.Rows.Add(s);
            // Type 2 is counted as radio and every other type as TV; channelMenu_GridClick uses
            // the same rule when it deletes a row.
            if (chRow->type == 2) {
                chRadioCount++;
            } else {
                chTVCount++;
            }
        }

        // Channel Grid ContextMenu ACTIONS
        private unsafe void channelMenu_Build(byte showMenu)
        {
            // The menu is rebuilt only when a different kind is requested, so repeated
            // right-clicks reuse it. Both ItemClicked handlers are removed before one is attached
            // again, so exactly one handler is active for the current kind.
            ToolStripMenuItem itemMain;
            ToolStripMenuItem itemSub;
            int i;

            if (channelMenuShown != showMenu) {
                channelMenu.Items.Clear();
                channelMenu.ItemClicked -= channelMenu_GridClick;
                channelMenu.ItemClicked -= channelMenu_FavoritesClick;
                switch (showMenu) {
                    case 1:
                        // Channel Grid
                        itemMain = new ToolStripMenuItem();
                        itemMain.Text = "Add to Favorites";
                        int favNumber = Module1.favFolderCount(Module1.channelList);
                        if (favNumber > 0) {
                            // Each folder entry stores its index in Name, which
                            // channelMenu_AddFavClick parses. With no folders, the entry is
                            // disabled instead.
                            itemMain.DropDownItemClicked += channelMenu_AddFavClick;
                            for (i = 0; i < favNumber; i++) {
                                itemSub = new ToolStripMenuItem();
                                itemSub.Text = new String(Module1.favFolderName(Module1.channelList, i));
                                itemSub.Name = "" + i;
                                itemMain.DropDownItems.Add(itemSub);
                            }
                        } else {
                            itemMain.Enabled = false;
                        }
                        channelMenu.Items.Add(itemMain);
                        channelMenu.Items.Add("-");
                        channelMenu.Items.Add("Rename");
                        channelMenu.Items.Add("Delete");

                        channelMenu.ItemClicked += channelMenu_GridClick;
                        break;
                    case 2:
                        // Empty Space on Favorites
                        channelMenu.Items.Add("Add New Folder");

                        channelMenu.ItemClicked += channelMenu_FavoritesClick;
                        break;
                    case 3:
                        // Favorite Folder
                        channelMenu.Items.Add("Add New Folder");
                        channelMenu.Items.Add("-");
                        channelMenu.Items.Add("Rename this folder");
                        channelMenu.Items.Add("Remove this folder");

                        channelMenu.ItemClicked += channelMenu_FavoritesClick;
                        break;
                    case 4:
                        // Favorite Channel
                        channelMenu.Items.Add("Remove this channel");

                        channelMenu.ItemClicked += channelMenu_FavoritesClick;
                        break;
                }
                channelMenuShown = showMenu;
            }
        }

        // ChannelGrid ContextMenu
        private unsafe void channelMenu_GridClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Clicking the "Add to Favorites" parent only opens its submenu, so nothing happens
            // and the menu stays open.
            byte NetIndex;
            uint Type;
            uint NetId, TpId, SrvId;

            if (e.ClickedItem.Text == "Add to Favorites") {
                return;
            }
            channelMenu.Close();

            if (e.ClickedItem.Text == "Rename") {
                // Edit Name
                channelGrid[5, channelGrid.SelectedRows[0].Index].Selected = true;
                channelGrid.BeginEdit(true);

            } else if (e.ClickedItem.Text == "Delete") {
                // Remove from Channel List
                if (MessageBox.Show("Are you sure to delete '" + channelGrid[5, channelGrid.SelectedRows[0].Index].Value.ToString() + "' channel?", "Delete Channel", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    // Columns 0 to 3 together identify the channel. They are narrowed to byte and
                    // ushort as Module1.channelDelete expects.
                    NetIndex = (byte)Int32.Parse(channelGrid[0, channelGrid.SelectedRows[0].Index].Value.ToString());
                    NetId = (uint)Int32.Parse(channelGrid[1, channelGrid.SelectedRows[0].Index].Value.ToString());
                    TpId = (uint)Int32.Parse(channelGrid[2, channelGrid.SelectedRows[0].Index].Value.ToString());
                    SrvId = (uint)Int32.Parse(channelGrid[3, channelGrid.SelectedRows[0].Index].Value.ToString());
                    // Type is read before the row is removed so the matching counter can be
                    // lowered without recounting. For example, deleting a type 2 row turns "Radio
                    // (5)" into "Radio (4)".
                    Type = (uint)Int32.Parse(channelGrid[4, channelGrid.SelectedRows[0].Index].Value.ToString());
                    Module1.channelDelete(Module1.channelList, NetIndex, (ushort)NetId, (ushort)TpId, (ushort)SrvId);
                    channelGrid.Rows.Remove(channelGrid.SelectedRows[0]);
                    channelGrid.ClearSelection();
                    if (Type == 2) {
                        chRadioCount--;
                    } else {
                        chTVCount--;
                    }
                    clInfoLabel.Text = chFrom + "TV (" + chTVCount + ") | Radio (" + chRadioCount + ")";

                    // The favourites tree is rebuilt from the list after the delete, so it
                    // reflects whatever the list now holds.
                    populateChannelFavorites();
                }
            }
        }

        // ChannelGrid ContextMenu Add to favourite
        private unsafe void channelMenu_AddFavClick(object sender, ToolStripItemClickedEventArgs e)
        {
            byte NetIndex;
            uint FolderIndex;
            uint NetId, TpId, SrvId;

            channelMenu.Close();

            NetIndex = (byte)Int32.Parse(channelGrid[0, channelGrid.SelectedRows[0].Index].Value.ToString());
            NetId = (uint)Int32.Parse(channelGrid[1, channelGrid.SelectedRows[0].Index].Value.ToString());
            TpId = (uint)Int32.Parse(channelGrid[2, channelGrid.SelectedRows[0].Index].Value.ToString());
            SrvId = (uint)Int32.Parse(channelGrid[3, channelGrid.SelectedRows[0].Index].Value.ToString());
            // The folder index comes from the clicked submenu item's Name, set in
            // channelMenu_Build. A false result from Module1.favAddChannel shows the per-folder
            // limit message.
            FolderIndex = (uint)Int32.Parse(e.ClickedItem.Name);
            if (Module1.favAddChannel(Module1.channelList, NetIndex, (ushort)NetId, (ushort)TpId, (ushort)SrvId, (short)FolderIndex)) {
                populateChannelFavorites();
            } else {
                MessageBox.Show("Maximum of " + chList_st.FAV_CHANNELS + " channels per favorite folder.\r\n", "Add to Favorite Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ChannelFav ContextMenu 
        private unsafe void channelMenu_FavoritesClick(object sender, ToolStripItemClickedEventArgs e)
        {
            TreeNode newFolder = null;
            channelMenu.Close();

            // The folder exists only in the tree until its label edit ends.
            // channelFav_AfterLabelEdit recognises the Name "new", calls Module1.favAddFolder and
            // replaces the Name with the real index.
            if (e.ClickedItem.Text == "Add New Folder") {
                // suspend channelFav to update now
                channelFav.BeginUpdate();
                newFolder = new TreeNode();
                newFolder.Text = "New Folder";
                newFolder.Name = "new";
                newFolder.ImageIndex = 0;
                newFolder.SelectedImageIndex = 0;
                channelFav.Nodes.Add(newFolder);
                channelFav.SelectedNode = newFolder;
                channelFav.EndUpdate();

                channelFav.SelectedNode.BeginEdit();
            } else if (e.ClickedItem.Text == "Rename this folder") {
                channelFav.SelectedNode.BeginEdit();
            } else if (e.ClickedItem.Text == "Remove this folder") {
                if (MessageBox.Show("Are you sure to remove '" + channelFav.SelectedNode.Text + "' folder from favorites?", "Remove Favorite Folder", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    // Removing a folder can shift the indexes of later folders, so the tree is
                    // rebuilt to renumber the node names.
                    Module1.favRemoveFolder(Module1.channelList, Int32.Parse(channelFav.SelectedNode.Name));
                    populateChannelFavorites();
                }
            } else if (e.ClickedItem.Text == "Remove this channel") {
                if (MessageBox.Show("Are you sure to remove '" + channelFav.SelectedNode.Text + "' channel from favorites?", "Remove Favorite Channel", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    // The parent's Name is the folder index, and the node's Name is the channel's
                    // position within that folder.
                    Module1.favRemoveChannel(Module1.channelList, Int32.Parse(channelFav.SelectedNode.Parent.Name), Int32.Parse(channelFav.SelectedNode.Name));
                    populateChannelFavorites();
                }
            }
        }

        // Delegates to invoke thread -> statusBar
        private void statusTask_Text(String Name)
        {
            statusTask.Text = Name;
        }

        private void statusProgress_Value(int Value)
        {
            // Value is a percentage. The bar keeps Value at 10 and sets Maximum to 1000 / Value,
            // so the fill ratio is about Value / 100. For example, 25 gives Maximum 40, so the bar
            // is a quarter full; 30 gives 33, about 30 percent; 100 gives 10, full. Zero empties
            // the bar. The first call after a reset also sets Value, and later calls only change
            // Maximum.
            if (Value == 0) {
                statusProgress.Maximum = 0;
                statusProgress.Value = 0;
            } else if (statusProgress.Maximum == 0) {
                statusProgress.Maximum = 1000 / Value;
                statusProgress.Value = statusProgress.Maximum;
                statusProgress.Value = 10;
            } else {
                statusProgress.Maximum = 1000 / Value;
            }
        }

        private void statusProgress_IndefinideValue(bool start)
        {
            // Marquee style for work with no step count. Stopping restores block style and the
            // empty state, with Maximum 0, that statusProgress_Value expects before its next first
            // call.
            if (start) {
                statusProgress.Maximum = 100;
                statusProgress.Value = 50;
                statusProgress.Style = ProgressBarStyle.Marquee;
                statusProgress.MarqueeAnimationSpeed = 50;
            } else {
                statusProgress.Style = ProgressBarStyle.Blocks;
                statusProgress.MarqueeAnimationSpeed = 0;
                statusProgress.Value = 0;
                statusProgress.Maximum = 0;
            }
        }

        // Delegates to invoke thread -> vkControls
        private void vkControls_Enabled(bool Value, bool Clean)
        {
            vkType.Enabled = Value;
            vkText.Enabled = Value;
            vkSend.Enabled = Value;
            // Clean is true only after a complete send: it empties the text and moves focus off
            // vkText, which removes its mouse hooks.
            if (Clean) {
                vkText.Text = "";
                groupCapture.Focus();
            }
        }

        // Delegate to show msgBox in thread
        private void threadMsgBox_Error(String Text, String Caption)
        {
            MessageBox.Show(Text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        // RC command sending/receiving thread
        private unsafe void thread_RemoteCommand(object cmd)
        {
            // Plays sound 1, then sends one command value. On success with capture enabled, it
            // either captures at once on this same thread or marks the picture outdated. A failed
            // send changes nothing on screen.
            object[] parms = null;

            threadRunning = true;
            Module1.resPlaySound(1);
            if (Module1.boxSendKey(Module1.azconn, (byte)cmd, false) == true) {
                if (checkEnableSC.Checked == true) {
                    if (checkAutomaticSC.Checked == true) {
                        // Called directly rather than started as a new thread.
                        // thread_ScreenCapture clears threadRunning at its end, and this method
                        // clears it again afterwards.
                        thread_ScreenCapture();
                    } else {
                        parms = new object[] { };
                        this.Invoke(new pictureSC_OutdateCallback(pictureSC_Outdate), parms);
                    }
                }
            }
            threadRunning = false;
        }

        // Script Loop executing thread

        private unsafe void thread_ScriptRun(object scriptIndex)
        {
            int i;
            int ButtonCount;
            double step;
            object[] parms = null;

            threadRunning = true;
            parms = new object[] { "Running script..." };
            this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);

            // ScriptAddress points to ButtonCount button numbers. Progress goes up in equal steps:
            // with 4 buttons, step is 25, so the bar reports 25, 50, 75 and 100.
            uint* ScriptAddress = Module1.scriptButtons(Module1.rcb, (int)scriptIndex);
            ButtonCount = (int)Module1.scriptLength(Module1.rcb, (int)scriptIndex);
            step = 100.0 / ButtonCount;
            for (i = 0; i < ButtonCount; i++) {
                parms = new object[] { (int)(step * (i + 1)) };
                this.Invoke(new statusProgress_ValueCallback(statusProgress_Value), parms);
                // A 300 ms pause goes before every button except the first.
                if (i > 0) {
                    Thread.Sleep(300);
                }
                // The script buffer holds button numbers. Each one is converted by
                // Module1.rcButtonCode before sending.
                if (!Module1.boxSendKey(Module1.azconn, Module1.rcButtonCode(Module1.rcb, (int)*(ScriptAddress + i)), false)) {
                    // On a failed send the script stops. The picture is marked outdated, since the
                    // box may have received part of the script, and the status bar is cleared
                    // before threadRunning is released.
                    if (checkEnableSC.Checked) {
                        parms = new object[] { };
                        this.Invoke(new pictureSC_OutdateCallback(pictureSC_Outdate), parms);
                    }
                    parms = new object[] { 0 };
                    this.Invoke(new statusProgress_ValueCallback(statusProgress_Value), parms);
                    parms = new object[] { "" };
                    this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);
                    threadRunning = false;
                    return;
                }
            }

            Module1.resPlaySound(1);

            parms = new object[] { 0 };
            this.Invoke(new statusProgress_ValueCallback(statusProgress_Value), parms);
            if (checkEnableSC.Checked) {
                if (checkAutomaticSC.Checked) {
                    thread_ScreenCapture();
                } else {
                    parms = new object[] { };
                    this.Invoke(new pictureSC_OutdateCallback(pictureSC_Outdate), parms);
                }
            }

            parms = new object[] { "" };
            this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);
            threadRunning = false;
        }

        // VirtualKeyboard typing text thread

        private unsafe void thread_VKSend(object setIndex)
        {
            int i;
            uint* buttonString;
            int Count;
            double step;
            object[] parms = null;

            threadRunning = true;
            parms = new object[] { "Sending string..." };
            this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);

            // Element 0 of the returned buffer is a count that includes itself, and the buttons
            // follow it. For example, a count of 6 sends elements 1 to 5. The progress uses step
            // 100/6, so it reports 33 for the first button and 100 for the last.
            buttonString = Module1.vkButtonString(Module1.rcb, (int)setIndex, Module1.String2WCHAR(vkText.Text));
            if (buttonString != null && *buttonString > 1) {
                // The keyboard controls are disabled during the send and re-enabled on both the
                // failure and success paths; only success also clears the text.
                parms = new object[] { false, false };
                this.Invoke(new vkControls_EnabledCallback(vkControls_Enabled), parms);

                Count = (int)(*buttonString);
                step = 100.0 / Count;
                for (i = 1; i < Count; i++) {
                    parms = new object[] { (int)(step * (i + 1)) };
                    this.Invoke(new statusProgress_ValueCallback(statusProgress_Value), parms);
                    // The 300 ms pause goes before each button except the first, which is element
                    // 1.
                    if (i > 1) {
                        Thread.Sleep(300);
                    }
                    if (!Module1.boxSendKey(Module1.azconn, Module1.rcButtonCode(Module1.rcb, (int)*(buttonString + i)), false)) {
                        if (checkEnableSC.Checked) {
                            parms = new object[] { };
                            this.Invoke(new pictureSC_OutdateCallback(pictureSC_Outdate), parms);
                        }
                        parms = new object[] { true, false };
                        this.Invoke(new vkControls_EnabledCallback(vkControls_Enabled), parms);
                        parms = new object[] { 0 };
                        this.Invoke(new statusProgress_ValueCallback(statusProgress_Value), parms);
                        parms = new object[] { "" };
                        this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);
                        threadRunning = false;

                        return;
                    }
                }
                Module1.resPlaySound(1);

                parms = new object[] { true, true };
                this.Invoke(new vkControls_EnabledCallback(vkControls_Enabled), parms);
                parms = new object[] { 0 };
                this.Invoke(new statusProgress_ValueCallback(statusProgress_Value), parms);
                if (checkEnableSC.Checked) {
                    if (checkAutomaticSC.Checked) {
                        thread_ScreenCapture();
                    } else {
                        parms = new object[] { };
                        this.Invoke(new pictureSC_OutdateCallback(pictureSC_Outdate), parms);
                    }
                }
            } else {
                // Reached when Module1.vkButtonString returns null or no buttons.
                parms = new object[] { "String empty, too large or with invalid characters.", "Virtual Keyboard Error" };
                this.Invoke(new threadMsgBox_ErrorCallback(threadMsgBox_Error), parms);
            }

            parms = new object[] { "" };
            this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);
            threadRunning = false;
        }

        // STB reboot thread
        private unsafe void thread_RebootSTB()
        {
            object[] parms = null;

            // Reports Module1.boxError's text in an error box if the reboot fails. The status text
            // is cleared either way.
            threadRunning = true;
            parms = new object[] { "Rebooting STB..." };
            this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);
            if (!Module1.boxReboot(Module1.azconn)) {
                parms = new object[] { Module1.boxError(Module1.azconn), "Reboot STB" };
                this.Invoke(new threadMsgBox_ErrorCallback(threadMsgBox_Error), parms);
            }
            parms = new object[] { "" };
            this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);
            threadRunning = false;
        }

        // Screen capture thread, also called at the end of the other workers
        private unsafe void thread_ScreenCapture()
        {
            // Also called directly at the end of the other workers when automatic refresh is on.
            // The marquee runs for the whole fetch, and on success pictureSC_Update replaces the
            // picture through Invoke.
            object[] parms = null;

            threadRunning = true;
            parms = new object[] { "Capturing screen..." };
            this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);
            parms = new object[] { true };
            this.Invoke(new statusProgress_IndefinideValueCallback(statusProgress_IndefinideValue), parms);
            // On failure the picture is left as it was.
            if (Module1.boxGetScreen(Module1.azconn)) {
                parms = new object[] { };
                this.Invoke(new pictureSC_UpdateCallback(pictureSC_Update), parms);
            } else {
                parms = new object[] { Module1.boxError(Module1.azconn), "Screen Capture" };
                this.Invoke(new threadMsgBox_ErrorCallback(threadMsgBox_Error), parms);
            }
            parms = new object[] { false };
            this.Invoke(new statusProgress_IndefinideValueCallback(statusProgress_IndefinideValue), parms);
            parms = new object[] { "" };
            this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);
            threadRunning = false;
        }

        // Channel list thread: 0 gets the list from the box, 1 puts it and the box restarts
        private unsafe void thread_ChannelListGetPut(object getPut)
        {
            object[] parms = null;
            // The start argument is a boxed int: 0 from clGet_Click and 1 from clPut_Click.
            bool get = ((int)getPut == 0);

            threadRunning = true;
            parms = new object[] { get ? "Getting channel list from STB..." : "Putting channel list to STB..." };
            this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);
            parms = new object[] { true };
            this.Invoke(new statusProgress_IndefinideValueCallback(statusProgress_IndefinideValue), parms);
            if (get ? Module1.boxGetChannelList(Module1.azconn) : Module1.boxPutChannelList(Module1.azconn)) {
                // Only a download needs follow-up: loadChannelGridFromTempFile runs on the UI
                // thread to read the fetched list and rebuild the grid. After an upload, the box
                // restarts, as the prompt in clPut_Click warns.
                if (get) {
                    parms = new object[] { };
                    this.Invoke(new loadChannelGridFromTempFileCallback(loadChannelGridFromTempFile), parms);
                }
            } else {
                parms = new object[] { Module1.boxError(Module1.azconn), get ? "Get Channel List" : "Put Channel List" };
                this.Invoke(new threadMsgBox_ErrorCallback(threadMsgBox_Error), parms);
            }
            parms = new object[] { false };
            this.Invoke(new statusProgress_IndefinideValueCallback(statusProgress_IndefinideValue), parms);
            parms = new object[] { "" };
            this.Invoke(new statusTask_TextCallback(statusTask_Text), parms);
            threadRunning = false;
        }

        // Other form methods

        // Thread Delegates
        private delegate void loadChannelGridFromTempFileCallback();
        private delegate void pictureSC_OutdateCallback();
        private delegate void pictureSC_UpdateCallback();
        private delegate void statusProgress_IndefinideValueCallback(bool start);
        private delegate void statusProgress_ValueCallback(int Value);
        private delegate void statusTask_TextCallback(String Name);
        private delegate void threadMsgBox_ErrorCallback(String Text, String Caption);
        private delegate void vkControls_EnabledCallback(bool Value, bool Clean);

        /// <summary>
        /// On an explicit dispose, the component container, which owns the image list and the
        /// context menu, is disposed first. The finally makes sure the base form is disposed even
        /// if that throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                try {
                    system_Dispose();
                } finally {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }

    }
}
