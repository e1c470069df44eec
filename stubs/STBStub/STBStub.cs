// Stand-in for the networked set-top box, which is a device and is not rebuilt here. It answers
// the program's HTTP requests on the address given on its command line: it records the keys it
// gets, draws its screen from what it has received, holds a channel list and restarts on request.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace STBStub
{
    public class Box
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<String> keys = new List<String>();
        private byte[] channels;

        public int Restarts { get; private set; }

        /// <summary>
        /// address is host:port, such as 127.0.0.1:8080; channelFile the list the box starts with.
        /// </summary>
        public Box(String address, String channelFile)
        {
            listener.Prefixes.Add("http://" + address + "/");
            channels = File.ReadAllBytes(channelFile);
        }

        /// <summary>
        /// The keys received since the last restart, as "code" or "code hold".
        /// </summary>
        public String[] Keys
        {
            get { lock (keys) { return keys.ToArray(); } }
        }

        public byte[] Channels
        {
            get { lock (keys) { return channels; } }
        }

        public void Start()
        {
            listener.Start();
            new Thread(serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void serve()
        {
            while (true) {
                HttpListenerContext context;
                try {
                    context = listener.GetContext();
                } catch (Exception) {
                    return;
                }
                try {
                    answer(context);
                } catch (Exception ex) {
                    Console.WriteLine("error: " + ex.Message);
                }
            }
        }

        private void answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            String path = request.HttpMethod + " " + request.Url.AbsolutePath;
            byte[] body = Encoding.ASCII.GetBytes("OK");
            int status = 200;
            byte key;

            lock (keys) {
                if (path == "GET /rc" && Byte.TryParse(request.QueryString["key"], out key)) {
                    String text = key + (request.QueryString["hold"] == "1" ? " hold" : "");
                    keys.Add(text);
                    Console.WriteLine("key " + text);
                } else if (path == "GET /screenshot") {
                    body = screen();
                } else if (path == "GET /reboot") {
                    restart();
                } else if (path == "GET /channels") {
                    body = channels;
                } else if (path == "PUT /channels") {
                    MemoryStream upload = new MemoryStream();
                    request.InputStream.CopyTo(upload);
                    channels = upload.ToArray();
                    Console.WriteLine("channel list stored (" + channels.Length + " bytes)");
                    restart();
                } else {
                    status = 404;
                    body = Encoding.ASCII.GetBytes("Not found");
                }
            }
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private void restart()
        {
            keys.Clear();
            Restarts++;
            Console.WriteLine("restarted (" + Restarts + ")");
        }

        /// <summary>
        /// The screen as a 720x576 png: the restarts and the keys received, the last one largest.
        /// </summary>
        private byte[] screen()
        {
            MemoryStream png = new MemoryStream();
            using (Bitmap bitmap = new Bitmap(720, 576))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 18))
            using (Font large = new Font(FontFamily.GenericSansSerif, 48)) {
                g.Clear(Color.Navy);
                g.DrawString("Set-top box stand-in", font, Brushes.White, 20, 20);
                g.DrawString("Restarts: " + Restarts + "   Keys received: " + keys.Count, font, Brushes.White, 20, 60);
                g.DrawString("Keys: " + String.Join(", ", keys.GetRange(Math.Max(0, keys.Count - 20), Math.Min(20, keys.Count))), font, Brushes.White, new RectangleF(20, 100, 680, 200));
                if (keys.Count > 0) {
                    g.DrawString("Last key: " + keys[keys.Count - 1], large, Brushes.Yellow, 20, 400);
                }
                bitmap.Save(png, ImageFormat.Png);
            }
            return png.ToArray();
        }

        public static void Main(String[] args)
        {
            String address = (args.Length > 0) ? args[0] : "127.0.0.1:8080";
            Box box = new Box(address, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.chl"));
            box.Start();
            Console.WriteLine("Set-top box stand-in listening on " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
