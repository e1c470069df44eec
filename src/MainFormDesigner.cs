/*
 * Designer half of the main window. It creates and lays out every control and wires their events
 * to the handlers in the other half of the class. The constructor runs this layout and then
 * InitializeComponent2, so all controls exist before settings and menus are applied.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AZrctrl {
	public partial class MainForm : Form {

		private IContainer components;
		

		/// <summary>
		/// If either setup step throws, the partly built form is disposed and the exception is
		/// rethrown to the caller.
		/// </summary>
		public MainForm() {
			try {
				this.InitializeComponent();
				this.InitializeComponent2();
			} catch {
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// Called from Dispose; components is null only if construction failed before
		/// InitializeComponent created it.
		/// </summary>
		private void system_Dispose() {
			if (this.components != null) {
				this.components.Dispose();
			}
		}

		/// <summary>
		/// Layout is suspended while controls are added and resumed at the end, so positions are
		/// computed once. The column order added to channelGrid fixes the indexes that the other
		/// handlers use.
		/// </summary>
		protected void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = null;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = null;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = null;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = null;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = null;
            System.ComponentModel.ComponentResourceManager resources = null;
			
            this.components = new System.ComponentModel.Container();
            resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuBar = new System.Windows.Forms.MenuStrip();
            this.menuAZBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRemote = new System.Windows.Forms.ToolStripMenuItem();
            this.menuChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.statusConnection = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.statusTask = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabRemote = new System.Windows.Forms.TableLayoutPanel();
            this.pictureRC = new System.Windows.Forms.PictureBox();
            this.pictureSC = new System.Windows.Forms.PictureBox();
            this.panelSCVK = new System.Windows.Forms.Panel();
            this.groupVK = new System.Windows.Forms.GroupBox();
            this.vkSend = new System.Windows.Forms.Button();
            this.vkText = new System.Windows.Forms.TextBox();
            this.vkType = new System.Windows.Forms.ComboBox();
            this.groupCapture = new System.Windows.Forms.GroupBox();
            this.checkEnableSC = new System.Windows.Forms.CheckBox();
            this.buttonSaveSC = new System.Windows.Forms.Button();
            this.buttonRefreshSC = new System.Windows.Forms.Button();
            this.checkAutomaticSC = new System.Windows.Forms.CheckBox();
            this.tabBar = new System.Windows.Forms.PictureBox();
            this.tabChannel = new System.Windows.Forms.TableLayoutPanel();
            this.channelTool = new System.Windows.Forms.ToolStrip();
            this.clGet = new System.Windows.Forms.ToolStripButton();
            this.clPut = new System.Windows.Forms.ToolStripButton();
            this.clSep01 = new System.Windows.Forms.ToolStripSeparator();
            this.clSearchLabel = new System.Windows.Forms.ToolStripLabel();
            this.clSearchBox = new System.Windows.Forms.ToolStripTextBox();
            this.clSearch = new System.Windows.Forms.ToolStripButton();
            this.clFavLabel = new System.Windows.Forms.ToolStripLabel();
            this.channelFav = new System.Windows.Forms.TreeView();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.channelGrid = new System.Windows.Forms.DataGridView();
            this.cgNetIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cgNetID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cgTpID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cgSrvID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cgType = new System.Windows.Forms.DataGridViewImageColumn();
            this.cgName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cgPaid = new System.Windows.Forms.DataGridViewImageColumn();
            this.cgTuner = new System.Windows.Forms.DataGridViewImageColumn();
            this.cgNetwork = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cgHD = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cgSkip = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cgLock = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cgGenre = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cgProvider = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cgCountry = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.channelMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clSep02 = new System.Windows.Forms.ToolStripSeparator();
            this.clInfoLabel = new System.Windows.Forms.ToolStripLabel();
            this.menuBar.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.tabRemote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSC)).BeginInit();
            this.panelSCVK.SuspendLayout();
            this.groupVK.SuspendLayout();
            this.groupCapture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabBar)).BeginInit();
            this.tabChannel.SuspendLayout();
            this.channelTool.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.channelGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // menuBar
            // 
            this.menuBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.menuAZBox,
                    this.menuRemote,
                    this.menuChannel,
                    this.menuHelp});
            this.menuBar.Location = new System.Drawing.Point(0, 0);
            this.menuBar.Name = "menuBar";
            this.menuBar.Size = new System.Drawing.Size(910, 24);
            this.menuBar.TabIndex = 0;
            // 
            // menuAZBox
            // 
            this.menuAZBox.Name = "menuAZBox";
            this.menuAZBox.Size = new System.Drawing.Size(73, 20);
            this.menuAZBox.Text = "AZBox HD";
            this.menuAZBox.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuAZBox_Clicked);
            // 
            // menuRemote
            // 
            this.menuRemote.Enabled = false;
            this.menuRemote.Name = "menuRemote";
            this.menuRemote.Size = new System.Drawing.Size(103, 20);
            this.menuRemote.Text = "Remote Control";
            this.menuRemote.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuRemote_Clicked);
            // 
            // menuChannel
            // 
            this.menuChannel.Enabled = false;
            this.menuChannel.Name = "menuChannel";
            this.menuChannel.Size = new System.Drawing.Size(84, 20);
            this.menuChannel.Text = "Channel List";
            this.menuChannel.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuChannel_Clicked);
            // 
            // menuHelp
            // 
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(44, 20);
            this.menuHelp.Text = "Help";
            this.menuHelp.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuHelp_Clicked);
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.statusConnection,
                    this.statusProgress,
                    this.statusTask});
            this.statusBar.Location = new System.Drawing.Point(0, 546);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(910, 22);
            this.statusBar.TabIndex = 2;
            // 
            // statusConnection
            // 
            this.statusConnection.BackColor = System.Drawing.Color.Transparent;
            this.statusConnection.Name = "statusConnection";
            this.statusConnection.Size = new System.Drawing.Size(10, 17);
            this.statusConnection.Text = " ";
            // 
            // statusProgress
            // 
            this.statusProgress.MarqueeAnimationSpeed = 0;
            this.statusProgress.Maximum = 0;
            this.statusProgress.Name = "statusProgress";
            this.statusProgress.Size = new System.Drawing.Size(100, 16);
            this.statusProgress.Step = 1;
            this.statusProgress.Visible = false;
            // 
            // statusTask
            // 
            this.statusTask.BackColor = System.Drawing.Color.Transparent;
            this.statusTask.Name = "statusTask";
            this.statusTask.Size = new System.Drawing.Size(10, 17);
            this.statusTask.Text = " ";
            // 
            // tabRemote
            // 
            this.tabRemote.BackColor = System.Drawing.Color.Transparent;
            this.tabRemote.ColumnCount = 2;
            this.tabRemote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabRemote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tabRemote.Controls.Add(this.pictureRC, 1, 0);
            this.tabRemote.Controls.Add(this.pictureSC, 0, 0);
            this.tabRemote.Controls.Add(this.panelSCVK, 0, 1);
            this.tabRemote.Location = new System.Drawing.Point(0, 59);
            this.tabRemote.Margin = new System.Windows.Forms.Padding(0);
            this.tabRemote.Name = "tabRemote";
            this.tabRemote.RowCount = 2;
            this.tabRemote.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabRemote.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tabRemote.Size = new System.Drawing.Size(910, 97);
            this.tabRemote.TabIndex = 1;
            this.tabRemote.Visible = false;
            // 
            // pictureRC
            // 
            this.pictureRC.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.pictureRC.Image = ((System.Drawing.Image)(resources.GetObject("pictureRC.Image")));
            this.pictureRC.Location = new System.Drawing.Point(750, 0);
            this.pictureRC.Margin = new System.Windows.Forms.Padding(0);
            this.pictureRC.Name = "pictureRC";
            this.tabRemote.SetRowSpan(this.pictureRC, 2);
            this.pictureRC.Size = new System.Drawing.Size(160, 97);
            this.pictureRC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureRC.TabIndex = 0;
            this.pictureRC.TabStop = false;
            this.pictureRC.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureRC_MouseMove);
            this.pictureRC.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureRC_MouseClick);
            // 
            // pictureSC
            // 
            this.pictureSC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureSC.BackColor = System.Drawing.Color.Black;
            this.pictureSC.Location = new System.Drawing.Point(10, 10);
            this.pictureSC.Margin = new System.Windows.Forms.Padding(10);
            this.pictureSC.Name = "pictureSC";
            this.pictureSC.Size = new System.Drawing.Size(730, 17);
            this.pictureSC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureSC.TabIndex = 2;
            this.pictureSC.TabStop = false;
            // 
            // panelSCVK
            // 
            this.panelSCVK.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSCVK.Controls.Add(this.groupVK);
            this.panelSCVK.Controls.Add(this.groupCapture);
            this.panelSCVK.Location = new System.Drawing.Point(0, 37);
            this.panelSCVK.Margin = new System.Windows.Forms.Padding(0);
            this.panelSCVK.Name = "panelSCVK";
            this.panelSCVK.Size = new System.Drawing.Size(750, 60);
            this.panelSCVK.TabIndex = 3;
            // 
            // groupVK
            // 
            this.groupVK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupVK.Controls.Add(this.vkSend);
            this.groupVK.Controls.Add(this.vkText);
            this.groupVK.Controls.Add(this.vkType);
            this.groupVK.ForeColor = System.Drawing.Color.RoyalBlue;
            this.groupVK.Location = new System.Drawing.Point(381, 0);
            this.groupVK.Margin = new System.Windows.Forms.Padding(0);
            this.groupVK.Name = "groupVK";
            this.groupVK.Padding = new System.Windows.Forms.Padding(0);
            this.groupVK.Size = new System.Drawing.Size(358, 55);
            this.groupVK.TabIndex = 1;
            this.groupVK.TabStop = false;
            this.groupVK.Text = "Virtual Keyboard";
            // 
            // vkSend
            // 
            this.vkSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vkSend.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vkSend.Location = new System.Drawing.Point(300, 19);
            this.vkSend.Name = "vkSend";
            this.vkSend.Size = new System.Drawing.Size(40, 23);
            this.vkSend.TabIndex = 10;
            this.vkSend.Text = "Send";
            this.vkSend.UseVisualStyleBackColor = true;
            this.vkSend.Click += new System.EventHandler(this.vkSend_Click);
            // 
            // vkText
            // 
            this.vkText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vkText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vkText.Location = new System.Drawing.Point(108, 20);
            this.vkText.Margin = new System.Windows.Forms.Padding(0);
            this.vkText.Name = "vkText";
            this.vkText.Size = new System.Drawing.Size(188, 21);
            this.vkText.TabIndex = 8;
            this.vkText.Leave += new System.EventHandler(this.vkText_Leave);
            this.vkText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.vkText_KeyPress);
            this.vkText.Enter += new System.EventHandler(this.vkText_Enter);
            // 
            // vkType
            // 
            this.vkType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.vkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vkType.FormattingEnabled = true;
            this.vkType.ItemHeight = 15;
            this.vkType.Location = new System.Drawing.Point(20, 20);
            this.vkType.Margin = new System.Windows.Forms.Padding(0);
            this.vkType.Name = "vkType";
            this.vkType.Size = new System.Drawing.Size(84, 21);
            this.vkType.TabIndex = 9;
            this.vkType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.vkType_DrawItem);
            this.vkType.SelectedIndexChanged += new System.EventHandler(this.vkType_SelectedIndexChanged);
            // 
            // groupCapture
            // 
            this.groupCapture.BackColor = System.Drawing.Color.Transparent;
            this.groupCapture.Controls.Add(this.checkEnableSC);
            this.groupCapture.Controls.Add(this.buttonSaveSC);
            this.groupCapture.Controls.Add(this.buttonRefreshSC);
            this.groupCapture.Controls.Add(this.checkAutomaticSC);
            this.groupCapture.Location = new System.Drawing.Point(10, 0);
            this.groupCapture.Margin = new System.Windows.Forms.Padding(0);
            this.groupCapture.Name = "groupCapture";
            this.groupCapture.Padding = new System.Windows.Forms.Padding(0);
            this.groupCapture.Size = new System.Drawing.Size(358, 55);
            this.groupCapture.TabIndex = 0;
            this.groupCapture.TabStop = false;
            // 
            // checkEnableSC
            // 
            this.checkEnableSC.AutoSize = true;
            this.checkEnableSC.BackColor = System.Drawing.Color.White;
            this.checkEnableSC.ForeColor = System.Drawing.Color.RoyalBlue;
            this.checkEnableSC.Location = new System.Drawing.Point(10, -1);
            this.checkEnableSC.Margin = new System.Windows.Forms.Padding(0);
            this.checkEnableSC.Name = "checkEnableSC";
            this.checkEnableSC.Size = new System.Drawing.Size(136, 17);
            this.checkEnableSC.TabIndex = 0;
            this.checkEnableSC.Text = "Enable Screen Capture";
            this.checkEnableSC.UseVisualStyleBackColor = false;
            this.checkEnableSC.CheckedChanged += new System.EventHandler(this.checkEnableSC_CheckedChanged);
            // 
            // buttonSaveSC
            // 
            this.buttonSaveSC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSaveSC.Enabled = false;
            this.buttonSaveSC.Location = new System.Drawing.Point(267, 20);
            this.buttonSaveSC.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSaveSC.Name = "buttonSaveSC";
            this.buttonSaveSC.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveSC.TabIndex = 3;
            this.buttonSaveSC.Text = "Save as...";
            this.buttonSaveSC.UseVisualStyleBackColor = true;
            this.buttonSaveSC.Click += new System.EventHandler(this.buttonSaveSC_Click);
            // 
            // buttonRefreshSC
            // 
            this.buttonRefreshSC.Enabled = false;
            this.buttonRefreshSC.Location = new System.Drawing.Point(16, 20);
            this.buttonRefreshSC.Margin = new System.Windows.Forms.Padding(0);
            this.buttonRefreshSC.Name = "buttonRefreshSC";
            this.buttonRefreshSC.Size = new System.Drawing.Size(112, 23);
            this.buttonRefreshSC.TabIndex = 1;
            this.buttonRefreshSC.Text = "Refresh Screen";
            this.buttonRefreshSC.UseVisualStyleBackColor = true;
            this.buttonRefreshSC.Click += new System.EventHandler(this.buttonRefreshSC_Click);
            // 
            // checkAutomaticSC
            // 
            this.checkAutomaticSC.AutoSize = true;
            this.checkAutomaticSC.Checked = true;
            this.checkAutomaticSC.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkAutomaticSC.Enabled = false;
            this.checkAutomaticSC.Location = new System.Drawing.Point(136, 24);
            this.checkAutomaticSC.Margin = new System.Windows.Forms.Padding(0);
            this.checkAutomaticSC.Name = "checkAutomaticSC";
            this.checkAutomaticSC.Size = new System.Drawing.Size(113, 17);
            this.checkAutomaticSC.TabIndex = 2;
            this.checkAutomaticSC.Text = "Automatic Refresh";
            this.checkAutomaticSC.UseVisualStyleBackColor = true;
            this.checkAutomaticSC.CheckedChanged += new System.EventHandler(this.checkAutomaticSC_CheckedChanged);
            // 
            // tabBar
            // 
            this.tabBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabBar.Location = new System.Drawing.Point(0, 24);
            this.tabBar.Margin = new System.Windows.Forms.Padding(0);
            this.tabBar.Name = "tabBar";
            this.tabBar.Size = new System.Drawing.Size(910, 35);
            this.tabBar.TabIndex = 0;
            this.tabBar.TabStop = false;
            this.tabBar.MouseLeave += new System.EventHandler(this.tabBar_MouseLeave);
            this.tabBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tabBar_MouseMove);
            this.tabBar.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabBar_MouseClick);
            // 
            // tabChannel
            // 
            this.tabChannel.ColumnCount = 2;
            this.tabChannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabChannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tabChannel.Controls.Add(this.channelTool, 0, 0);
            this.tabChannel.Controls.Add(this.channelFav, 1, 1);
            this.tabChannel.Controls.Add(this.channelGrid, 0, 1);
            this.tabChannel.Location = new System.Drawing.Point(0, 156);
            this.tabChannel.Margin = new System.Windows.Forms.Padding(0);
            this.tabChannel.Name = "tabChannel";
            this.tabChannel.RowCount = 2;
            this.tabChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tabChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabChannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tabChannel.Size = new System.Drawing.Size(912, 152);
            this.tabChannel.TabIndex = 3;
            this.tabChannel.Visible = false;
            // 
            // channelTool
            // 
            this.channelTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.clGet,
                    this.clPut,
                    this.clSep01,
                    this.clSearchLabel,
                    this.clSearchBox,
                    this.clSearch,
                    this.clFavLabel,
                    this.clSep02,
                    this.clInfoLabel});
            this.channelTool.Location = new System.Drawing.Point(0, 0);
            this.channelTool.Name = "channelTool";
            this.channelTool.Padding = new System.Windows.Forms.Padding(0);
            this.tabChannel.SetColumnSpan(this.channelTool, 2);
            this.channelTool.Size = new System.Drawing.Size(912, 25);
            this.channelTool.TabIndex = 0;
            // 
            // clGet
            // 
            this.clGet.Image = ((System.Drawing.Image)(resources.GetObject("clGet.Image")));
            this.clGet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.clGet.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
            this.clGet.Name = "clGet";
            this.clGet.Size = new System.Drawing.Size(45, 21);
            this.clGet.Text = "Get";
            this.clGet.ToolTipText = "Get channel list from STB";
            this.clGet.Click += new System.EventHandler(this.clGet_Click);
            // 
            // clPut
            // 
            this.clPut.Enabled = false;
            this.clPut.Image = ((System.Drawing.Image)(resources.GetObject("clPut.Image")));
            this.clPut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.clPut.Margin = new System.Windows.Forms.Padding(5, 2, 10, 2);
            this.clPut.Name = "clPut";
            this.clPut.Size = new System.Drawing.Size(45, 21);
            this.clPut.Text = "Put";
            this.clPut.ToolTipText = "Put channel list to STB";
            this.clPut.Click += new System.EventHandler(this.clPut_Click);
            // 
            // clSep01
            // 
            this.clSep01.Name = "clSep01";
            this.clSep01.Size = new System.Drawing.Size(6, 25);
            // 
            // clSearchLabel
            // 
            this.clSearchLabel.Enabled = false;
            this.clSearchLabel.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.clSearchLabel.Name = "clSearchLabel";
            this.clSearchLabel.Size = new System.Drawing.Size(45, 22);
            this.clSearchLabel.Text = "Search:";
            // 
            // clSearchBox
            // 
            this.clSearchBox.AcceptsReturn = true;
            this.clSearchBox.AutoSize = false;
            this.clSearchBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clSearchBox.Enabled = false;
            this.clSearchBox.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.clSearchBox.Name = "clSearchBox";
            this.clSearchBox.Size = new System.Drawing.Size(100, 21);
            this.clSearchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.clSearchBox_KeyDown);
            // 
            // clSearch
            // 
            this.clSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.clSearch.Enabled = false;
            this.clSearch.Image = ((System.Drawing.Image)(resources.GetObject("clSearch.Image")));
            this.clSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.clSearch.Margin = new System.Windows.Forms.Padding(0, 2, 10, 2);
            this.clSearch.Name = "clSearch";
            this.clSearch.Size = new System.Drawing.Size(23, 21);
            this.clSearch.Text = "Search";
            this.clSearch.Click += new System.EventHandler(this.clSearch_Click);
            // 
            // clFavLabel
            // 
            this.clFavLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.clFavLabel.AutoSize = false;
            this.clFavLabel.Enabled = false;
            this.clFavLabel.Image = ((System.Drawing.Image)(resources.GetObject("clFavLabel.Image")));
            this.clFavLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clFavLabel.Margin = new System.Windows.Forms.Padding(0);
            this.clFavLabel.Name = "clFavLabel";
            this.clFavLabel.Size = new System.Drawing.Size(192, 25);
            this.clFavLabel.Text = "Favorites (0)";
            this.clFavLabel.ToolTipText = "Right click below to add a new favorite folder";
            // 
            // channelFav
            // 
            this.channelFav.Dock = System.Windows.Forms.DockStyle.Fill;
            this.channelFav.Enabled = false;
            this.channelFav.ImageIndex = 0;
            this.channelFav.ImageList = this.imgList;
            this.channelFav.LabelEdit = true;
            this.channelFav.Location = new System.Drawing.Point(715, 25);
            this.channelFav.Margin = new System.Windows.Forms.Padding(3, 0, 0, 2);
            this.channelFav.Name = "channelFav";
            this.channelFav.SelectedImageIndex = 0;
            this.channelFav.Size = new System.Drawing.Size(197, 125);
            this.channelFav.TabIndex = 1;
            this.channelFav.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.channelFav_AfterLabelEdit);
            this.channelFav.MouseDown += new System.Windows.Forms.MouseEventHandler(this.channelFav_MouseDown);
            this.channelFav.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.channelFav_BeforeLabelEdit);
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "folder_close.png");
            this.imgList.Images.SetKeyName(1, "tv.png");
            this.imgList.Images.SetKeyName(2, "radio.png");
            // 
            // channelGrid
            // 
            this.channelGrid.AllowUserToAddRows = false;
            this.channelGrid.AllowUserToDeleteRows = false;
            this.channelGrid.AllowUserToOrderColumns = true;
            this.channelGrid.AllowUserToResizeColumns = false;
            this.channelGrid.AllowUserToResizeRows = false;
            this.channelGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.channelGrid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.channelGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.channelGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.channelGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                    this.cgNetIndex,
                    this.cgNetID,
                    this.cgTpID,
                    this.cgSrvID,
                    this.cgType,
                    this.cgName,
                    this.cgPaid,
                    this.cgTuner,
                    this.cgNetwork,
                    this.cgHD,
                    this.cgSkip,
                    this.cgLock,
                    this.cgGenre,
                    this.cgProvider,
                    this.cgCountry});
            this.channelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.channelGrid.Enabled = false;
            this.channelGrid.Location = new System.Drawing.Point(0, 25);
            this.channelGrid.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.channelGrid.MultiSelect = false;
            this.channelGrid.Name = "channelGrid";
            this.channelGrid.RowHeadersVisible = false;
            this.channelGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.channelGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.channelGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.channelGrid.ShowCellErrors = false;
            this.channelGrid.ShowCellToolTips = false;
            this.channelGrid.ShowEditingIcon = false;
            this.channelGrid.ShowRowErrors = false;
            this.channelGrid.Size = new System.Drawing.Size(712, 125);
            this.channelGrid.TabIndex = 2;
            this.channelGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.channelGrid_MouseDown);
            this.channelGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.channelGrid_CellFormatting);
            this.channelGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.channelGrid_CellEndEdit);
            // 
            // cgNetIndex
            // 
            this.cgNetIndex.HeaderText = "NetIndex";
            this.cgNetIndex.Name = "cgNetIndex";
            this.cgNetIndex.ReadOnly = true;
            this.cgNetIndex.Visible = false;
            // 
            // cgNetID
            // 
            this.cgNetID.HeaderText = "NetID";
            this.cgNetID.MinimumWidth = 35;
            this.cgNetID.Name = "cgNetID";
            this.cgNetID.ReadOnly = true;
            this.cgNetID.Visible = false;
            this.cgNetID.Width = 35;
            // 
            // cgTpID
            // 
            this.cgTpID.HeaderText = "TpID";
            this.cgTpID.MinimumWidth = 35;
            this.cgTpID.Name = "cgTpID";
            this.cgTpID.ReadOnly = true;
            this.cgTpID.Visible = false;
            this.cgTpID.Width = 35;
            // 
            // cgSrvID
            // 
            this.cgSrvID.HeaderText = "SrvID";
            this.cgSrvID.MinimumWidth = 35;
            this.cgSrvID.Name = "cgSrvID";
            this.cgSrvID.ReadOnly = true;
            this.cgSrvID.Visible = false;
            this.cgSrvID.Width = 35;
            // 
            // cgType
            // 
            this.cgType.HeaderText = "Type";
            this.cgType.MinimumWidth = 30;
            this.cgType.Name = "cgType";
            this.cgType.ReadOnly = true;
            this.cgType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cgType.Width = 30;
            // 
            // cgName
            // 
            this.cgName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cgName.HeaderText = "     Name";
            this.cgName.Name = "cgName";
            // 
            // cgPaid
            // 
            this.cgPaid.HeaderText = "Paid";
            this.cgPaid.MinimumWidth = 30;
            this.cgPaid.Name = "cgPaid";
            this.cgPaid.ReadOnly = true;
            this.cgPaid.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cgPaid.Width = 30;
            // 
            // cgTuner
            // 
            this.cgTuner.HeaderText = "Tuner";
            this.cgTuner.MinimumWidth = 35;
            this.cgTuner.Name = "cgTuner";
            this.cgTuner.ReadOnly = true;
            this.cgTuner.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cgTuner.Width = 35;
            // 
            // cgNetwork
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.cgNetwork.DefaultCellStyle = dataGridViewCellStyle4;
            this.cgNetwork.HeaderText = "       Network";
            this.cgNetwork.MinimumWidth = 120;
            this.cgNetwork.Name = "cgNetwork";
            this.cgNetwork.ReadOnly = true;
            this.cgNetwork.Width = 120;
            // 
            // cgHD
            // 
            this.cgHD.HeaderText = "HD";
            this.cgHD.MinimumWidth = 30;
            this.cgHD.Name = "cgHD";
            this.cgHD.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cgHD.Width = 30;
            // 
            // cgSkip
            // 
            this.cgSkip.HeaderText = "Skip";
            this.cgSkip.MinimumWidth = 30;
            this.cgSkip.Name = "cgSkip";
            this.cgSkip.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cgSkip.Width = 30;
            // 
            // cgLock
            // 
            this.cgLock.HeaderText = "Lock";
            this.cgLock.MinimumWidth = 30;
            this.cgLock.Name = "cgLock";
            this.cgLock.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cgLock.Width = 30;
            // 
            // cgGenre
            // 
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(1);
            this.cgGenre.DefaultCellStyle = dataGridViewCellStyle3;
            this.cgGenre.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.cgGenre.HeaderText = "   Genre";
            this.cgGenre.MinimumWidth = 120;
            this.cgGenre.Name = "cgGenre";
            this.cgGenre.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cgGenre.Width = 120;
            // 
            // cgProvider
            // 
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(1);
            this.cgProvider.DefaultCellStyle = dataGridViewCellStyle2;
            this.cgProvider.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.cgProvider.HeaderText = "   Provider";
            this.cgProvider.MinimumWidth = 120;
            this.cgProvider.Name = "cgProvider";
            this.cgProvider.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cgProvider.Visible = false;
            this.cgProvider.Width = 120;
            // 
            // cgCountry
            // 
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(1);
            this.cgCountry.DefaultCellStyle = dataGridViewCellStyle1;
            this.cgCountry.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.cgCountry.HeaderText = "   Country";
            this.cgCountry.MinimumWidth = 120;
            this.cgCountry.Name = "cgCountry";
            this.cgCountry.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cgCountry.Visible = false;
            this.cgCountry.Width = 120;
            // 
            // channelMenu
            // 
            this.channelMenu.Name = "channelGridMenu";
            this.channelMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // clSep02
            // 
            this.clSep02.Name = "clSep02";
            this.clSep02.Size = new System.Drawing.Size(6, 25);
            // 
            // clInfoLabel
            // 
            this.clInfoLabel.Enabled = false;
            this.clInfoLabel.Image = ((System.Drawing.Image)(resources.GetObject("clInfoLabel.Image")));
            this.clInfoLabel.Margin = new System.Windows.Forms.Padding(13, 0, 0, 0);
            this.clInfoLabel.Name = "clInfoLabel";
            this.clInfoLabel.Size = new System.Drawing.Size(145, 25);
            this.clInfoLabel.Text = "Channel list not loaded";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(910, 568);
            this.Controls.Add(this.tabChannel);
            this.Controls.Add(this.tabBar);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.menuBar);
            this.Controls.Add(this.tabRemote);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuBar;
            this.MinimumSize = new System.Drawing.Size(926, 604);
            this.Name = "MainForm";
            this.Text = "AZBox HD Remote Control";
            this.menuBar.ResumeLayout(false);
            this.menuBar.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.tabRemote.ResumeLayout(false);
            this.tabRemote.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSC)).EndInit();
            this.panelSCVK.ResumeLayout(false);
            this.groupVK.ResumeLayout(false);
            this.groupVK.PerformLayout();
            this.groupCapture.ResumeLayout(false);
            this.groupCapture.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabBar)).EndInit();
            this.tabChannel.ResumeLayout(false);
            this.tabChannel.PerformLayout();
            this.channelTool.ResumeLayout(false);
            this.channelTool.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.channelGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		// Internal Forms
		private MenuStrip menuBar;
		private ToolStripMenuItem menuAZBox;
		private ToolStripMenuItem menuRemote;
		private ToolStripMenuItem menuChannel;
		private ToolStripMenuItem menuHelp;
		
		private PictureBox tabBar;
		
		// REMOTE TAB
		private TableLayoutPanel tabRemote;
		private PictureBox pictureSC;
		private PictureBox pictureRC;
		private Panel panelSCVK;
		private GroupBox groupCapture;
		private GroupBox groupVK;
		private CheckBox checkEnableSC;
		private Button buttonRefreshSC;
        private CheckBox checkAutomaticSC;
		private Button buttonSaveSC;
		private ComboBox vkType;
		private TextBox vkText;
		private Button vkSend;

		// STATUS BAR
		private StatusStrip statusBar;
		private ToolStripStatusLabel statusConnection;
		private ToolStripProgressBar statusProgress;
		private ToolStripStatusLabel statusTask;
		
		// CHANNELS TAB
		private TableLayoutPanel tabChannel;
		private ToolStrip channelTool;
		private ToolStripButton clGet;
		private ToolStripButton clPut;
		private ToolStripSeparator clSep01;
		private ToolStripLabel clSearchLabel;
		private ToolStripTextBox clSearchBox;
		private ToolStripButton clSearch;
		private ToolStripSeparator clSep02;
		private ToolStripLabel clInfoLabel;
		private ToolStripLabel clFavLabel;

		private ContextMenuStrip channelMenu;
		
		private System.Windows.Forms.DataGridView channelGrid;
        private System.Windows.Forms.TreeView channelFav;
        
		private ImageList imgList;
        /// <summary>
        /// These first four columns are hidden and read-only. They hold the channel key that the
        /// grid handlers parse to find the channel in the list.
        /// </summary>
        private DataGridViewTextBoxColumn cgNetIndex;
        private DataGridViewTextBoxColumn cgNetID;
        private DataGridViewTextBoxColumn cgTpID;
        private DataGridViewTextBoxColumn cgSrvID;

        private DataGridViewImageColumn cgType;
        private DataGridViewTextBoxColumn cgName;
        private DataGridViewImageColumn cgPaid;
        private DataGridViewImageColumn cgTuner;
        private DataGridViewTextBoxColumn cgNetwork;
        private DataGridViewCheckBoxColumn cgHD;
        private DataGridViewCheckBoxColumn cgSkip;
        private DataGridViewCheckBoxColumn cgLock;
        private DataGridViewComboBoxColumn cgGenre;
        private DataGridViewComboBoxColumn cgProvider;
        private DataGridViewComboBoxColumn cgCountry;

	}
}
