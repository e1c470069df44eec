using System;
using System.Drawing;
using System.IO;
using System.Media;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace AZrctrl
{
    /// <summary>
    /// Settings behind Module1.settings: window placement, channel list columns and the boxes.
    /// </summary>
    public unsafe struct Settings_st
    {
        public const int STB_MAX = 16;
        public const int TEXT_LEN = 64;
        // -1 nothing saved, 0 normal, 1 maximised
        public int lastSize;
        public int posX, posY, sizeW, sizeH;
        public int clProvider, clCountry;
        public int stbCount;
        // Index of the chosen box, -1 for none
        public int stbSelected;
        public fixed char stbName[STB_MAX * TEXT_LEN];
        public fixed char stbAddress[STB_MAX * TEXT_LEN];
    }

    /// <summary>
    /// The connection to the chosen box: its address and the last failure.
    /// </summary>
    public unsafe struct AZConn_st
    {
        public fixed char address[Settings_st.TEXT_LEN];
        public fixed char error[256];
    }

    /// <summary>
    /// The remote's buttons (the button number is the table index), the scripts and the virtual
    /// keyboard's press buffer.
    /// </summary>
    public unsafe struct RCB
    {
        public const int BUTTONS = 64;
        public const int NAME_LEN = 16;
        public const int SCRIPTS = 64;
        public const int SCRIPT_NAME_LEN = 64;
        public const int SCRIPT_BUTTONS = 4096;
        public const int VK_BUFFER = 256;
        public int count;
        public int enumButton;
        public int enumScript;
        public int scriptCount;
        public int scriptUsed;
        public fixed char name[BUTTONS * NAME_LEN];
        public fixed byte code[BUTTONS];
        public fixed uint key[BUTTONS];
        public fixed char keyText[BUTTONS * NAME_LEN];
        // Left, top, width and height on pictureRC's image
        public fixed short rect[BUTTONS * 4];
        public fixed char scriptName[SCRIPTS * SCRIPT_NAME_LEN];
        public fixed int scriptStart[SCRIPTS];
        public fixed int scriptLen[SCRIPTS];
        public fixed uint scriptButton[SCRIPT_BUTTONS];
        public fixed uint vkButtons[VK_BUFFER];
    }

    /// <summary>
    /// One channel. Type 2 is radio; genreId, provId and cntryId 0 mean none.
    /// </summary>
    public unsafe struct chRow_st
    {
        public byte netIndex;
        public ushort netId, tpId, srvId;
        public byte type;
        public byte paid;
        public sbyte tunerId;
        public byte hd, skip, locked;
        public ushort genreId, provId, cntryId;
        public fixed char name[64];
        public fixed char network[64];
    }

    /// <summary>
    /// A row of the network, genre, provider or country table.
    /// </summary>
    public unsafe struct chTable_st
    {
        public ushort id;
        public fixed char name[64];
    }

    /// <summary>
    /// A favorite folder: its name and the keys of its channels.
    /// </summary>
    public unsafe struct chFav_st
    {
        public int count;
        public fixed char name[64];
        public fixed byte netIndex[chList_st.FAV_CHANNELS];
        public fixed ushort netId[chList_st.FAV_CHANNELS], tpId[chList_st.FAV_CHANNELS], srvId[chList_st.FAV_CHANNELS];
    }

    /// <summary>
    /// The channel list behind Module1.channelList.
    /// </summary>
    public unsafe struct chList_st
    {
        public const int FAV_MAX = 50;
        public const int FAV_CHANNELS = 200;
        public const int TABLE_MAX = 256;
        // Channels loaded
        public int size;
        public int capacity;
        public chRow_st* rows;
        public int netCount, genreCount, provCount, cntryCount, favCount;
        public chTable_st* nets, genres, provs, cntrys;
        public chFav_st* favs;
        public fixed char error[256];
    }

    /// <summary>
    /// Native-style helpers behind MainForm: settings, the box connection, the remote's buttons,
    /// scripts, the virtual keyboard and the channel list.
    /// </summary>
    public static unsafe class Module1
    {
        public static char* version;
        public static Settings_st* settings;
        public static AZConn_st* azconn;
        public static RCB* rcb;
        public static chList_st* channelList;

        private static char* textBuffers;
        private static int textNext;
        private const int TEXT_BUFFERS = 16;
        private const int TEXT_BUFFER_LEN = 1024;
        private static int stbEnum;
        private static Bitmap screen;

        // The temporary file that Get downloads into and Put uploads from
        private static readonly String chlTempFile = Path.Combine(Path.GetTempPath(), "AZrctrl.chl");
        private static readonly String[] chlSections = { "networks", "genres", "providers", "countries", "channels", "folders", "favorites" };

        /// <summary>
        /// The remote's buttons: name, command code, key, key text and rectangle on pictureRC.
        /// </summary>
        private static readonly object[][] buttonTable = {
            new object[] { "POWER", 20, Keys.P, "P", 10, 10, 30, 20 },
            new object[] { "MUTE", 21, Keys.U, "U", 110, 10, 30, 20 },
            new object[] { "1", 1, Keys.D1, "1", 15, 40, 30, 20 },
            new object[] { "2", 2, Keys.D2, "2", 60, 40, 30, 20 },
            new object[] { "3", 3, Keys.D3, "3", 105, 40, 30, 20 },
            new object[] { "4", 4, Keys.D4, "4", 15, 65, 30, 20 },
            new object[] { "5", 5, Keys.D5, "5", 60, 65, 30, 20 },
            new object[] { "6", 6, Keys.D6, "6", 105, 65, 30, 20 },
            new object[] { "7", 7, Keys.D7, "7", 15, 90, 30, 20 },
            new object[] { "8", 8, Keys.D8, "8", 60, 90, 30, 20 },
            new object[] { "9", 9, Keys.D9, "9", 105, 90, 30, 20 },
            new object[] { "RECALL", 22, Keys.Back, "Backspace", 15, 115, 30, 20 },
            new object[] { "0", 0, Keys.D0, "0", 60, 115, 30, 20 },
            new object[] { "FAV", 23, Keys.F, "F", 105, 115, 30, 20 },
            new object[] { "MENU", 10, Keys.M, "M", 15, 150, 30, 20 },
            new object[] { "EPG", 24, Keys.G, "G", 60, 150, 30, 20 },
            new object[] { "EXIT", 11, Keys.Escape, "Esc", 105, 150, 30, 20 },
            new object[] { "UP", 12, Keys.Up, "Up", 60, 180, 30, 20 },
            new object[] { "LEFT", 14, Keys.Left, "Left", 15, 205, 30, 20 },
            new object[] { "OK", 16, Keys.Enter, "Enter", 60, 205, 30, 20 },
            new object[] { "RIGHT", 15, Keys.Right, "Right", 105, 205, 30, 20 },
            new object[] { "DOWN", 13, Keys.Down, "Down", 60, 230, 30, 20 },
            new object[] { "INFO", 25, Keys.I, "I", 15, 260, 30, 20 },
            new object[] { "TV/RADIO", 26, Keys.T, "T", 60, 260, 30, 20 },
            new object[] { "AUDIO", 27, Keys.A, "A", 105, 260, 30, 20 },
            new object[] { "VOL+", 28, Keys.Add, "Num +", 15, 290, 30, 20 },
            new object[] { "CH+", 30, Keys.PageUp, "PgUp", 105, 290, 30, 20 },
            new object[] { "VOL-", 29, Keys.Subtract, "Num -", 15, 315, 30, 20 },
            new object[] { "CH-", 31, Keys.PageDown, "PgDn", 105, 315, 30, 20 },
            new object[] { "RED", 32, Keys.F1, "F1", 10, 350, 28, 18 },
            new object[] { "GREEN", 33, Keys.F2, "F2", 44, 350, 28, 18 },
            new object[] { "YELLOW", 34, Keys.F3, "F3", 78, 350, 28, 18 },
            new object[] { "BLUE", 35, Keys.F4, "F4", 112, 350, 28, 18 },
            new object[] { "REW", 36, Keys.F5, "F5", 10, 380, 28, 18 },
            new object[] { "PLAY", 37, Keys.F6, "F6", 44, 380, 28, 18 },
            new object[] { "PAUSE", 38, Keys.F7, "F7", 78, 380, 28, 18 },
            new object[] { "FF", 39, Keys.F8, "F8", 112, 380, 28, 18 },
            new object[] { "REC", 40, Keys.R, "R", 10, 405, 28, 18 },
            new object[] { "STOP", 41, Keys.F9, "F9", 44, 405, 28, 18 },
            new object[] { "TEXT", 42, Keys.X, "X", 78, 405, 28, 18 },
            new object[] { "SLEEP", 43, Keys.S, "S", 112, 405, 28, 18 },
            new object[] { "SUBTITLE", 44, Keys.B, "B", 10, 430, 28, 18 },
            new object[] { "HOME", 45, Keys.Home, "Home", 112, 430, 28, 18 },
        };

        /// <summary>
        /// The nine on-screen keyboards, one for each vkType item: columns of the grid, then its
        /// cells from the top left, row by row.
        /// </summary>
        private static readonly object[][] vkSets = {
            new object[] { 10, "ABCDEFGHIJKLMNOPQRSTUVWXYZ .-_" },
            new object[] { 10, "abcdefghijklmnopqrstuvwxyz .-_" },
            new object[] { 10, "1234567890" },
            new object[] { 10, "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~ " },
            new object[] { 10, "ABCDEFGHIJKLMNOPQRSTUVWXYZ .-_1234567890" },
            new object[] { 10, "abcdefghijklmnopqrstuvwxyz .-_1234567890" },
            new object[] { 10, "abcdefghijklmnopqrstuvwxyz.-_@1234567890:/?=&%~+ #" },
            new object[] { 10, "0123456789ABCDEF" },
            new object[] { 3, "123456789*0#" },
        };

        static Module1()
        {
            Assembly assembly = typeof(Module1).Assembly;
            textBuffers = (char*)Marshal.AllocHGlobal(TEXT_BUFFERS * TEXT_BUFFER_LEN * sizeof(char));
            version = allocText(assembly.GetName().Version.ToString(3));
            settings = alloc<Settings_st>();
            settings->lastSize = -1;
            settings->stbSelected = -1;
            azconn = alloc<AZConn_st>();
            rcb = alloc<RCB>();
            rcb->count = buttonTable.Length;
            for (int i = 0; i < buttonTable.Length; i++) {
                setText(rcb->name + i * RCB.NAME_LEN, RCB.NAME_LEN, (String)buttonTable[i][0]);
                rcb->code[i] = (byte)(int)buttonTable[i][1];
                rcb->key[i] = (uint)(Keys)buttonTable[i][2];
                setText(rcb->keyText + i * RCB.NAME_LEN, RCB.NAME_LEN, (String)buttonTable[i][3]);
                for (int j = 0; j < 4; j++) {
                    rcb->rect[i * 4 + j] = (short)(int)buttonTable[i][4 + j];
                }
            }
            channelList = alloc<chList_st>();
            channelList->capacity = 64;
            channelList->rows = allocArray<chRow_st>(channelList->capacity);
            channelList->nets = allocArray<chTable_st>(chList_st.TABLE_MAX);
            channelList->genres = allocArray<chTable_st>(chList_st.TABLE_MAX);
            channelList->provs = allocArray<chTable_st>(chList_st.TABLE_MAX);
            channelList->cntrys = allocArray<chTable_st>(chList_st.TABLE_MAX);
            channelList->favs = allocArray<chFav_st>(chList_st.FAV_MAX);
        }

        private static T* alloc<T>() where T : unmanaged
        {
            return allocArray<T>(1);
        }

        private static T* allocArray<T>(int count) where T : unmanaged
        {
            T* p = (T*)Marshal.AllocHGlobal(sizeof(T) * count);
            for (int i = 0; i < count; i++) { p[i] = default(T); }
            return p;
        }

        private static char* allocText(String s)
        {
            char* p = (char*)Marshal.AllocHGlobal((s.Length + 1) * sizeof(char));
            setText(p, s.Length + 1, s);
            return p;
        }

        /// <summary>
        /// Copies s into a buffer of len characters, cut to fit and always terminated.
        /// </summary>
        private static void setText(char* dest, int len, String s)
        {
            int i;
            for (i = 0; i < s.Length && i < len - 1; i++) { dest[i] = s[i]; }
            dest[i] = '\0';
        }

        // SHARED

        /// <summary>
        /// A null pointer gives null.
        /// </summary>
        public static String WCHAR2String(char* text)
        {
            return (text == null) ? null : new String(text);
        }

        /// <summary>
        /// The text in one of a ring of buffers, good until that buffer comes round again.
        /// </summary>
        public static char* String2WCHAR(String text)
        {
            int next = Interlocked.Increment(ref textNext) & (TEXT_BUFFERS - 1);
            char* p = textBuffers + next * TEXT_BUFFER_LEN;
            setText(p, TEXT_BUFFER_LEN, text ?? "");
            return p;
        }

        /// <summary>
        /// 59 and 60 are the largest window width and height.
        /// </summary>
        public static int GetSystemMetrics(int index)
        {
            return (index == 59) ? SystemInformation.MaxWindowTrackSize.Width : SystemInformation.MaxWindowTrackSize.Height;
        }

        /// <summary>
        /// 1 plays the done sound, 2 the refused sound. Silent where there is no sound device:
        /// there Mono would keep a pool thread busy playing into nothing.
        /// </summary>
        public static void resPlaySound(int sound)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix && !Directory.Exists("/dev/snd")) {
                return;
            }
            try {
                ((sound == 1) ? SystemSounds.Asterisk : SystemSounds.Hand).Play();
            } catch (Exception) {
            }
        }

        /// <summary>
        /// A new image each call, which the caller disposes. The art is a blank placeholder.
        /// </summary>
        public static Image resourceGetImage(int id, int index)
        {
            switch (id) {
                case 3:
                    return new Bitmap(720, 576);
                case 4:
                    return new Bitmap(59, 13);
                case 11:
                case 12:
                case 13:
                case 14:
                    return new Bitmap(910, 35);
                default:
                    return new Bitmap(16, 16);
            }
        }

        // SETTINGS AND THE BOX LIST

        // The settings file beside the program
        private static String settingsFile(String file)
        {
            return file ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AZrctrl.ini");
        }

        // Loads the settings file (null: the one beside the program); a missing file keeps the defaults.
        public static void settingsLoad(String file)
        {
            String[] pair;
            String selected = null;

            if (!File.Exists(settingsFile(file))) {
                return;
            }
            foreach (String line in File.ReadAllLines(settingsFile(file))) {
                pair = line.Split(new char[] { '=' }, 2);
                if (pair.Length < 2) {
                    continue;
                }
                switch (pair[0]) {
                    case "lastSize": settings->lastSize = Int32.Parse(pair[1]); break;
                    case "posX": settings->posX = Int32.Parse(pair[1]); break;
                    case "posY": settings->posY = Int32.Parse(pair[1]); break;
                    case "sizeW": settings->sizeW = Int32.Parse(pair[1]); break;
                    case "sizeH": settings->sizeH = Int32.Parse(pair[1]); break;
                    case "clProvider": settings->clProvider = Int32.Parse(pair[1]); break;
                    case "clCountry": settings->clCountry = Int32.Parse(pair[1]); break;
                    case "selected": selected = pair[1]; break;
                    case "stb":
                        String[] stb = pair[1].Split('\t');
                        if (stb.Length == 2) { stbAdd(settings, stb[0], stb[1]); }
                        break;
                }
            }
            if (selected != null) {
                stbSelect(settings, String2WCHAR(selected));
            }
        }

        // Saves the settings file (null: the one beside the program).
        public static void settingsSave(String file)
        {
            StringBuilder sb = new StringBuilder();
            String selected = WCHAR2String(stbSelectedField(settings, 0));

            sb.Append("lastSize=" + settings->lastSize + "\r\n");
            sb.Append("posX=" + settings->posX + "\r\nposY=" + settings->posY + "\r\n");
            sb.Append("sizeW=" + settings->sizeW + "\r\nsizeH=" + settings->sizeH + "\r\n");
            sb.Append("clProvider=" + settings->clProvider + "\r\nclCountry=" + settings->clCountry + "\r\n");
            for (int i = 0; i < settings->stbCount; i++) {
                sb.Append("stb=" + new String(settings->stbName + i * Settings_st.TEXT_LEN) + "\t" + new String(settings->stbAddress + i * Settings_st.TEXT_LEN) + "\r\n");
            }
            if (selected != null) {
                sb.Append("selected=" + selected + "\r\n");
            }
            File.WriteAllText(settingsFile(file), sb.ToString());
        }

        // Restarts (true) or steps (false) through the box names; null after the last.
        public static char* stbEnumName(Settings_st* s, bool restart)
        {
            if (restart) {
                stbEnum = 0;
                return null;
            }
            if (stbEnum >= s->stbCount) {
                return null;
            }
            return s->stbName + (stbEnum++) * Settings_st.TEXT_LEN;
        }

        // The chosen box's name (0) or address (1), null when none is chosen.
        public static char* stbSelectedField(Settings_st* s, int field)
        {
            if (s->stbSelected < 0) {
                return null;
            }
            return ((field == 0) ? s->stbName : s->stbAddress) + s->stbSelected * Settings_st.TEXT_LEN;
        }

        // Adds a box: 0 added, 1 a field is empty, 2 the name is listed, 3 the list is full.
        public static int stbAdd(Settings_st* s, String name, String address)
        {
            name = name.Trim();
            address = address.Trim();
            if (name.Length == 0 || address.Length == 0) {
                return 1;
            }
            if (stbIndex(s, name) >= 0) {
                return 2;
            }
            if (s->stbCount == Settings_st.STB_MAX) {
                return 3;
            }
            setText(s->stbName + s->stbCount * Settings_st.TEXT_LEN, Settings_st.TEXT_LEN, name);
            setText(s->stbAddress + s->stbCount * Settings_st.TEXT_LEN, Settings_st.TEXT_LEN, address);
            s->stbCount++;
            return 0;
        }

        // Chooses the box of that name; an unknown name leaves the choice as it was.
        public static void stbSelect(Settings_st* s, char* name)
        {
            int i = stbIndex(s, new String(name));
            if (i >= 0) {
                s->stbSelected = i;
            }
        }

        // The index of the box of that name, -1 when none.
        private static int stbIndex(Settings_st* s, String name)
        {
            for (int i = 0; i < s->stbCount; i++) {
                if (new String(s->stbName + i * Settings_st.TEXT_LEN) == name) {
                    return i;
                }
            }
            return -1;
        }

        // Keeps the window placement; while maximised the normal bounds stay and lastSize is 1.
        public static void settingsSetPlacement(Settings_st* s, int top, int left, int width, int height, int maximised)
        {
            if (maximised != 0) {
                s->lastSize = 1;
                return;
            }
            s->lastSize = 0;
            s->posY = top;
            s->posX = left;
            s->sizeW = width;
            s->sizeH = height;
        }

        // Points the connection at the chosen box's address (none when no box is chosen).
        public static void boxSetAddress(AZConn_st* conn)
        {
            setText(conn->address, Settings_st.TEXT_LEN, WCHAR2String(stbSelectedField(settings, 1)) ?? "");
        }

        // Sends one key (hold: a long press); true when the box answered OK.
        public static bool boxSendKey(AZConn_st* conn, byte command, bool hold)
        {
            return boxRequest(conn, "GET", "/rc?key=" + command + (hold ? "&hold=1" : ""), null, 2000) != null;
        }

        // The text of the connection's last failure.
        public static String boxError(AZConn_st* conn)
        {
            return new String(conn->error);
        }

        // Fetches the box's screen; true when it came as an image.
        public static bool boxGetScreen(AZConn_st* conn)
        {
            byte[] data = boxRequest(conn, "GET", "/screenshot", null, 5000);
            if (data == null) {
                return false;
            }
            try {
                using (Image image = Image.FromStream(new MemoryStream(data))) {
                    Bitmap old = screen;
                    screen = new Bitmap(image);
                    if (old != null) { old.Dispose(); }
                }
                return true;
            } catch (ArgumentException) {
                setText(conn->error, 256, "The STB's screen is not an image.");
                return false;
            }
        }

        // A new image of the last screen boxGetScreen fetched.
        public static Image boxScreenImage(AZConn_st* conn)
        {
            return new Bitmap(screen);
        }

        // Asks the box to restart.
        public static bool boxReboot(AZConn_st* conn)
        {
            return boxRequest(conn, "GET", "/reboot", null, 5000) != null;
        }

        // Downloads the box's channel list into the temporary file.
        public static bool boxGetChannelList(AZConn_st* conn)
        {
            byte[] data = boxRequest(conn, "GET", "/channels", null, 10000);
            if (data != null) {
                File.WriteAllBytes(chlTempFile, data);
            }
            return data != null;
        }

        // Uploads the temporary file as the box's channel list; the box restarts.
        public static bool boxPutChannelList(AZConn_st* conn)
        {
            return boxRequest(conn, "PUT", "/channels", File.ReadAllBytes(chlTempFile), 10000) != null;
        }

        /// <summary>
        /// One HTTP request to the box at host or host:port. Gives the answer's body, or null
        /// with the reason in conn->error.
        /// </summary>
        private static byte[] boxRequest(AZConn_st* conn, String method, String path, byte[] body, int timeout)
        {
            HttpWebRequest request;
            MemoryStream answer = new MemoryStream();

            if (conn->address[0] == '\0') {
                setText(conn->error, 256, "No STB selected.");
                return null;
            }
            try {
                request = (HttpWebRequest)WebRequest.Create("http://" + new String(conn->address) + path);
                request.Method = method;
                request.Timeout = timeout;
                request.ReadWriteTimeout = timeout;
                request.Proxy = null;
                if (body != null) {
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream()) {
                        stream.Write(body, 0, body.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
                    response.GetResponseStream().CopyTo(answer);
                }
                return answer.ToArray();
            } catch (Exception ex) {
                setText(conn->error, 256, "STB " + new String(conn->address) + ": " + ex.Message);
                return null;
            }
        }

        // THE REMOTE'S BUTTONS, SCRIPTS AND KEYBOARD

        // Loads the scripts file (null: rcscripts.txt beside the program); gives the number of scripts.
        public static int scriptsLoad(RCB* r, String file)
        {
            int button;
            String line;

            r->scriptCount = 0;
            r->scriptUsed = 0;
            file = file ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rcscripts.txt");
            if (!File.Exists(file)) {
                return 0;
            }
            foreach (String text in File.ReadAllLines(file)) {
                line = text.Trim();
                if (line.StartsWith("[") && line.EndsWith("]") && line.Length > 2) {
                    if (r->scriptCount == RCB.SCRIPTS) {
                        break;
                    }
                    setText(r->scriptName + r->scriptCount * RCB.SCRIPT_NAME_LEN, RCB.SCRIPT_NAME_LEN, line.Substring(1, line.Length - 2));
                    r->scriptStart[r->scriptCount] = r->scriptUsed;
                    r->scriptLen[r->scriptCount] = 0;
                    r->scriptCount++;
                } else if (line.Length > 0 && r->scriptCount > 0 && r->scriptUsed < RCB.SCRIPT_BUTTONS) {
                    // A line that names no button is left out.
                    button = rcButtonByName(r, String2WCHAR(line));
                    if (button != 0xff) {
                        r->scriptButton[r->scriptUsed++] = (uint)button;
                        r->scriptLen[r->scriptCount - 1]++;
                    }
                }
            }
            return r->scriptCount;
        }

        // The command code the box takes for a button.
        public static byte rcButtonCode(RCB* r, int button)
        {
            return r->code[button];
        }

        // The button at a point of the remote's picture, 255 for none.
        public static int rcButtonAt(RCB* r, int x, int y)
        {
            short* rect;
            for (int i = 0; i < r->count; i++) {
                rect = r->rect + i * 4;
                if (x >= rect[0] && x < rect[0] + rect[2] && y >= rect[1] && y < rect[1] + rect[3]) {
                    return i;
                }
            }
            return 255;
        }

        // The button for a name (any case), 0xff for none.
        public static int rcButtonByName(RCB* r, char* name)
        {
            String text = new String(name);
            for (int i = 0; i < r->count; i++) {
                if (String.Equals(new String(r->name + i * RCB.NAME_LEN), text, StringComparison.OrdinalIgnoreCase)) {
                    return i;
                }
            }
            return 0xff;
        }

        // The button for a key, 0xff for none.
        public static int rcButtonByKey(RCB* r, uint keyData)
        {
            for (int i = 0; i < r->count; i++) {
                if (r->key[i] == keyData) {
                    return i;
                }
            }
            return 0xff;
        }

        // The display text of a button's key, null for no button.
        public static char* rcButtonKeyText(RCB* r, int button)
        {
            return (button >= 0 && button < r->count) ? r->keyText + button * RCB.NAME_LEN : null;
        }

        // Restarts (true) or steps (false) through the button names; null after the last.
        public static char* rcButtonEnumName(RCB* r, bool restart)
        {
            if (restart) {
                r->enumButton = 0;
                return null;
            }
            if (r->enumButton >= r->count) {
                return null;
            }
            return r->name + (r->enumButton++) * RCB.NAME_LEN;
        }

        // The number of button names.
        public static uint rcButtonCount(RCB* r)
        {
            return (uint)r->count;
        }

        // The script's index for a name, -1 for none.
        public static int scriptByName(RCB* r, char* name)
        {
            String text = new String(name);
            for (int i = 0; i < r->scriptCount; i++) {
                if (new String(r->scriptName + i * RCB.SCRIPT_NAME_LEN) == text) {
                    return i;
                }
            }
            return -1;
        }

        // The script's button numbers.
        public static uint* scriptButtons(RCB* r, int script)
        {
            return r->scriptButton + r->scriptStart[script];
        }

        // Restarts (true) or steps (false) through the script names; null after the last.
        public static char* scriptEnumName(RCB* r, bool restart)
        {
            if (restart) {
                r->enumScript = 0;
                return null;
            }
            if (r->enumScript >= r->scriptCount) {
                return null;
            }
            return r->scriptName + (r->enumScript++) * RCB.SCRIPT_NAME_LEN;
        }

        // How many buttons the script presses.
        public static uint scriptLength(RCB* r, int script)
        {
            return (uint)r->scriptLen[script];
        }

        // True when the keyboard set holds the character.
        public static bool vkSetHasChar(RCB* r, int set, sbyte ch)
        {
            return ch > 0 && ((String)vkSets[set][1]).IndexOf((char)ch) >= 0;
        }

        /// <summary>
        /// The presses that type the text on the set's on-screen keyboard, from the top left cell:
        /// to each character's cell with the arrows, then OK. Element 0 is the count including
        /// itself. Null when a character is not in the set or the presses do not fit.
        /// </summary>
        public static uint* vkButtonString(RCB* r, int set, char* text)
        {
            int columns = (int)vkSets[set][0];
            String cells = (String)vkSets[set][1];
            int row = 0, column = 0, cell, count = 1;
            int up = rcButtonByName(r, String2WCHAR("UP")), down = rcButtonByName(r, String2WCHAR("DOWN"));
            int left = rcButtonByName(r, String2WCHAR("LEFT")), right = rcButtonByName(r, String2WCHAR("RIGHT"));
            int ok = rcButtonByName(r, String2WCHAR("OK"));

            for (char* p = text; *p != '\0'; p++) {
                cell = cells.IndexOf(*p);
                if (cell < 0) {
                    return null;
                }
                // Vertical moves first, then horizontal, then OK.
                if (count + Math.Abs(cell / columns - row) + Math.Abs(cell % columns - column) + 1 > RCB.VK_BUFFER) {
                    return null;
                }
                for (; row < cell / columns; row++) { r->vkButtons[count++] = (uint)down; }
                for (; row > cell / columns; row--) { r->vkButtons[count++] = (uint)up; }
                for (; column < cell % columns; column++) { r->vkButtons[count++] = (uint)right; }
                for (; column > cell % columns; column--) { r->vkButtons[count++] = (uint)left; }
                r->vkButtons[count++] = (uint)ok;
            }
            r->vkButtons[0] = (uint)count;
            return r->vkButtons;
        }

        // THE CHANNEL LIST

        // Records a failure of the .chl reader or writer (line 0: not about a line); always false.
        private static bool chlError(chList_st* list, int line, String reason)
        {
            setText(list->error, 256, (line > 0 ? "Line " + line + ": " : "") + reason);
            return false;
        }

        // A number of the .chl file between min and max.
        private static int chlNumber(String text, int min, int max)
        {
            int value;
            if (!Int32.TryParse(text, out value) || value < min || value > max) {
                throw new FormatException("'" + text + "' is not a number from " + min + " to " + max);
            }
            return value;
        }

        // The name for an id in a table, "" when none.
        private static char* tableName(chTable_st* table, int count, int id)
        {
            for (int i = 0; i < count; i++) {
                if (table[i].id == id) {
                    return table[i].name;
                }
            }
            return String2WCHAR("");
        }

        // The id for a name in a table, 0 when none.
        private static ushort tableId(chTable_st* table, int count, String name)
        {
            for (int i = 0; i < count; i++) {
                if (new String(table[i].name) == name) {
                    return table[i].id;
                }
            }
            return 0;
        }

        // The channel with that key, null when none.
        private static chRow_st* findChannel(chList_st* list, byte netIndex, ushort netId, ushort tpId, ushort srvId)
        {
            for (int i = 0; i < list->size; i++) {
                chRow_st* row = list->rows + i;
                if (row->netIndex == netIndex && row->netId == netId && row->tpId == tpId && row->srvId == srvId) {
                    return row;
                }
            }
            return null;
        }

        // Reads a .chl file (null: the temporary file) into the list; false with the reason in chlErrorText.
        public static bool chlRead(chList_st* list, String file)
        {
            String[] lines;
            String[] f;
            String section = null;
            chTable_st* table;
            int* tableCount;
            chRow_st* row;

            try {
                lines = File.ReadAllLines(file ?? chlTempFile);
            } catch (Exception ex) {
                return chlError(list, 0, ex.Message);
            }
            for (int n = 1; n <= lines.Length; n++) {
                if (lines[n - 1].Trim().Length == 0) {
                    continue;
                }
                if (lines[n - 1].StartsWith("[")) {
                    section = lines[n - 1].Trim().ToLower();
                    section = section.Substring(1, section.Length - 1).TrimEnd(']');
                    if (Array.IndexOf(chlSections, section) < 0) {
                        return chlError(list, n, "unknown section " + lines[n - 1]);
                    }
                    continue;
                }
                f = lines[n - 1].Split('\t');
                try {
                    switch (section) {
                        case null:
                            return chlError(list, n, "record outside a section");
                        case "channels":
                            if (f.Length != 14) {
                                return chlError(list, n, "a channel has 14 fields, not " + f.Length);
                            }
                            if (list->size == list->capacity) {
                                list->capacity *= 2;
                                list->rows = (chRow_st*)Marshal.ReAllocHGlobal((IntPtr)list->rows, (IntPtr)(list->capacity * sizeof(chRow_st)));
                            }
                            row = list->rows + list->size;
                            row->netIndex = (byte)chlNumber(f[0], 0, 255);
                            row->netId = (ushort)chlNumber(f[1], 0, 65535);
                            row->tpId = (ushort)chlNumber(f[2], 0, 65535);
                            row->srvId = (ushort)chlNumber(f[3], 0, 65535);
                            row->type = (byte)chlNumber(f[4], 0, 255);
                            setText(row->name, 64, f[5]);
                            row->paid = (byte)chlNumber(f[6], 0, 1);
                            row->tunerId = (sbyte)chlNumber(f[7], -128, 127);
                            row->hd = (byte)chlNumber(f[8], 0, 1);
                            row->skip = (byte)chlNumber(f[9], 0, 1);
                            row->locked = (byte)chlNumber(f[10], 0, 1);
                            row->genreId = (ushort)chlNumber(f[11], 0, 65535);
                            row->provId = (ushort)chlNumber(f[12], 0, 65535);
                            row->cntryId = (ushort)chlNumber(f[13], 0, 65535);
                            String network = new String(tableName(list->nets, list->netCount, row->netIndex));
                            if (network.Length == 0) {
                                return chlError(list, n, "network " + row->netIndex + " is not listed in [networks]");
                            }
                            setText(row->network, 64, network);
                            list->size++;
                            break;
                        case "folders":
                            if (favAddFolder(list, String2WCHAR(lines[n - 1])) < 0) {
                                return chlError(list, n, "more than " + chList_st.FAV_MAX + " favorite folders");
                            }
                            break;
                        case "favorites":
                            if (f.Length != 5) {
                                return chlError(list, n, "a favorite has 5 fields, not " + f.Length);
                            }
                            int folder = chlNumber(f[0], 0, chList_st.FAV_MAX - 1);
                            if (folder >= list->favCount) {
                                return chlError(list, n, "favorite folder " + folder + " is not listed in [folders]");
                            }
                            byte netIndex = (byte)chlNumber(f[1], 0, 255);
                            ushort netId = (ushort)chlNumber(f[2], 0, 65535), tpId = (ushort)chlNumber(f[3], 0, 65535), srvId = (ushort)chlNumber(f[4], 0, 65535);
                            if (findChannel(list, netIndex, netId, tpId, srvId) == null) {
                                return chlError(list, n, "the favorite is not in [channels]");
                            }
                            if (!favAddChannel(list, netIndex, netId, tpId, srvId, (short)folder)) {
                                return chlError(list, n, "more than " + chList_st.FAV_CHANNELS + " channels in a favorite folder");
                            }
                            break;
                        default:
                            // networks, genres, providers, countries: id and name
                            if (f.Length != 2) {
                                return chlError(list, n, "a " + section + " record has 2 fields, not " + f.Length);
                            }
                            table = (section == "networks") ? list->nets : (section == "genres") ? list->genres : (section == "providers") ? list->provs : list->cntrys;
                            tableCount = (section == "networks") ? &list->netCount : (section == "genres") ? &list->genreCount : (section == "providers") ? &list->provCount : &list->cntryCount;
                            if (*tableCount == chList_st.TABLE_MAX) {
                                return chlError(list, n, "more than " + chList_st.TABLE_MAX + " " + section);
                            }
                            table[*tableCount].id = (ushort)chlNumber(f[0], 0, 65535);
                            setText(table[*tableCount].name, 64, f[1]);
                            (*tableCount)++;
                            break;
                    }
                } catch (FormatException ex) {
                    return chlError(list, n, ex.Message);
                }
            }
            return true;
        }

        // Writes the list to a .chl file (null: the temporary file); false with the reason in chlErrorText.
        public static bool chlWrite(chList_st* list, String file)
        {
            StringBuilder sb = new StringBuilder();
            chRow_st* row;
            chFav_st* fav;

            writeTable(sb, "networks", list->nets, list->netCount);
            writeTable(sb, "genres", list->genres, list->genreCount);
            writeTable(sb, "providers", list->provs, list->provCount);
            writeTable(sb, "countries", list->cntrys, list->cntryCount);
            sb.Append("[channels]\r\n");
            for (int i = 0; i < list->size; i++) {
                row = list->rows + i;
                sb.Append(row->netIndex + "\t" + row->netId + "\t" + row->tpId + "\t" + row->srvId + "\t" + row->type + "\t" + new String(row->name) + "\t");
                sb.Append(row->paid + "\t" + row->tunerId + "\t" + row->hd + "\t" + row->skip + "\t" + row->locked + "\t");
                sb.Append(row->genreId + "\t" + row->provId + "\t" + row->cntryId + "\r\n");
            }
            sb.Append("[folders]\r\n");
            for (int i = 0; i < list->favCount; i++) {
                sb.Append(new String(list->favs[i].name) + "\r\n");
            }
            sb.Append("[favorites]\r\n");
            for (int i = 0; i < list->favCount; i++) {
                fav = list->favs + i;
                for (int j = 0; j < fav->count; j++) {
                    sb.Append(i + "\t" + fav->netIndex[j] + "\t" + fav->netId[j] + "\t" + fav->tpId[j] + "\t" + fav->srvId[j] + "\r\n");
                }
            }
            try {
                File.WriteAllText(file ?? chlTempFile, sb.ToString());
                return true;
            } catch (Exception ex) {
                return chlError(list, 0, ex.Message);
            }
        }

        private static void writeTable(StringBuilder sb, String section, chTable_st* table, int count)
        {
            sb.Append("[" + section + "]\r\n");
            for (int i = 0; i < count; i++) {
                sb.Append(table[i].id + "\t" + new String(table[i].name) + "\r\n");
            }
        }

        // Why the last chlRead or chlWrite failed.
        public static String chlErrorText(chList_st* list)
        {
            return new String(list->error);
        }

        // Sets a channel's field from an edited grid cell (column 5 name, 9 HD, 10 Skip, 11 Lock, 12 genre, 13 provider, 14 country).
        public static void channelSetField(chList_st* list, byte netIndex, ushort netId, ushort tpId, ushort srvId, int column, char* value)
        {
            chRow_st* row = findChannel(list, netIndex, netId, tpId, srvId);
            String text = new String(value);

            if (row == null) {
                return;
            }
            switch (column) {
                case 5: setText(row->name, 64, text); break;
                case 9: row->hd = (byte)(text == "True" ? 1 : 0); break;
                case 10: row->skip = (byte)(text == "True" ? 1 : 0); break;
                case 11: row->locked = (byte)(text == "True" ? 1 : 0); break;
                case 12: row->genreId = tableId(list->genres, list->genreCount, text); break;
                case 13: row->provId = tableId(list->provs, list->provCount, text); break;
                case 14: row->cntryId = tableId(list->cntrys, list->cntryCount, text); break;
            }
        }

        // Empties the list.
        public static void channelListClear(chList_st* list)
        {
            list->size = 0;
            list->netCount = list->genreCount = list->provCount = list->cntryCount = list->favCount = 0;
        }

        // Calls addRow for each channel.
        public static void channelListForEach(chList_st* list, DataGridView grid, delegate*<DataGridView, chRow_st*, void> addRow)
        {
            for (int i = 0; i < list->size; i++) {
                addRow(grid, list->rows + i);
            }
        }

        // The number of countries.
        public static uint countryCount(chList_st* list)
        {
            return (uint)list->cntryCount;
        }

        // The country name at index i.
        public static char* countryNameAt(chList_st* list, int i)
        {
            return list->cntrys[i].name;
        }

        // The country name for an id, "" when none.
        public static char* countryNameById(chList_st* list, int id)
        {
            return tableName(list->cntrys, list->cntryCount, id);
        }

        // The number of genres.
        public static uint genreCount(chList_st* list)
        {
            return (uint)list->genreCount;
        }

        // The genre name at index i.
        public static char* genreNameAt(chList_st* list, int i)
        {
            return list->genres[i].name;
        }

        // The genre name for an id, "" when none.
        public static char* genreNameById(chList_st* list, int id)
        {
            return tableName(list->genres, list->genreCount, id);
        }

        // The number of providers.
        public static uint providerCount(chList_st* list)
        {
            return (uint)list->provCount;
        }

        // The provider name at index i.
        public static char* providerNameAt(chList_st* list, int i)
        {
            return list->provs[i].name;
        }

        // The provider name for an id, "" when none.
        public static char* providerNameById(chList_st* list, int id)
        {
            return tableName(list->provs, list->provCount, id);
        }

        // FAVORITES

        // The number of favorite folders.
        public static int favFolderCount(chList_st* list)
        {
            return list->favCount;
        }

        // A favorite folder's name.
        public static char* favFolderName(chList_st* list, int folder)
        {
            return list->favs[folder].name;
        }

        // The channel at index i of a folder.
        public static chRow_st* favChannel(chList_st* list, int folder, int i)
        {
            chFav_st* fav = list->favs + folder;
            return findChannel(list, fav->netIndex[i], fav->netId[i], fav->tpId[i], fav->srvId[i]);
        }

        // The number of channels in a folder.
        public static int favChannelCount(chList_st* list, int folder)
        {
            return list->favs[folder].count;
        }

        // Adds a channel to a folder; false when the folder holds the most it can.
        public static bool favAddChannel(chList_st* list, byte netIndex, ushort netId, ushort tpId, ushort srvId, short folder)
        {
            chFav_st* fav = list->favs + folder;
            if (fav->count == chList_st.FAV_CHANNELS) {
                return false;
            }
            fav->netIndex[fav->count] = netIndex;
            fav->netId[fav->count] = netId;
            fav->tpId[fav->count] = tpId;
            fav->srvId[fav->count] = srvId;
            fav->count++;
            return true;
        }

        // Adds a folder and gives its index, -1 when there are as many folders as allowed.
        public static int favAddFolder(chList_st* list, char* name)
        {
            if (list->favCount == chList_st.FAV_MAX) {
                return -1;
            }
            list->favs[list->favCount].count = 0;
            setText(list->favs[list->favCount].name, 64, new String(name));
            return list->favCount++;
        }

        // Renames a folder.
        public static void favRenameFolder(chList_st* list, int folder, char* name)
        {
            setText(list->favs[folder].name, 64, new String(name));
        }

        // Removes a folder.
        public static void favRemoveFolder(chList_st* list, int folder)
        {
            for (int i = folder; i < list->favCount - 1; i++) {
                list->favs[i] = list->favs[i + 1];
            }
            list->favCount--;
        }

        // Removes the channel at index i from a folder.
        public static void favRemoveChannel(chList_st* list, int folder, int i)
        {
            chFav_st* fav = list->favs + folder;
            for (int j = i; j < fav->count - 1; j++) {
                fav->netIndex[j] = fav->netIndex[j + 1];
                fav->netId[j] = fav->netId[j + 1];
                fav->tpId[j] = fav->tpId[j + 1];
                fav->srvId[j] = fav->srvId[j + 1];
            }
            fav->count--;
        }

        // Deletes a channel from the list and from every folder.
        public static void channelDelete(chList_st* list, byte netIndex, ushort netId, ushort tpId, ushort srvId)
        {
            chRow_st* row = findChannel(list, netIndex, netId, tpId, srvId);
            chFav_st* fav;

            for (int i = 0; i < list->favCount; i++) {
                fav = list->favs + i;
                for (int j = fav->count - 1; j >= 0; j--) {
                    if (fav->netIndex[j] == netIndex && fav->netId[j] == netId && fav->tpId[j] == tpId && fav->srvId[j] == srvId) {
                        favRemoveChannel(list, i, j);
                    }
                }
            }
            if (row != null) {
                for (; row < list->rows + list->size - 1; row++) {
                    *row = *(row + 1);
                }
                list->size--;
            }
        }
    }
}
