/*
 * Receives 32-bit pixel frames from a local TCP socket and shows them as an 800x600 bitmap.
 * UpdateImage restarts a short timer, and when it fires the editor is asked to send the image to
 * this socket's port. The accept callback converts each full-size frame and raises ImageUpdated on
 * the UI form's thread. All of the state is static and shared.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Belnotro.Domain;
using System.Net;
using System.Text;
using System.Net.Sockets;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using Belnotro.Domain.Generic;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
namespace Belnotro.DesignCenter.PageEditor
{
    public class ModelImage
    {
        static EventHandler ImageUpdatedStatic;

        public static event EventHandler ImageUpdated
        {
            add { ImageUpdatedStatic += value; }
            remove { ImageUpdatedStatic -= value; }
        }
        
        static ModelImage()
        {
            // Restarting this 300 ms timer on each UpdateImage call turns a burst of calls into
            // one request when the calls stop.
            timer = new Timer(new Container());
            timer.Interval = 300;
            timer.Tick += new EventHandler(timer_Tick);
        }

        static Stopwatch lastUpdate = new Stopwatch();
        static Timer timer;
       
        static int _port = -1;
        public static int Port
        {
            get
            {
                if (_port == -1)
                {
                    // The socket is bound to port 0, so the system picks a free port; this reads
                    // that port once and caches it.
                    _port = (current.LocalEndPoint as IPEndPoint).Port;
                }
                return _port;
            }
        }

         static Socket current
        {
            get
            {
                // The socket is created on first use, bound to loopback and set listening.
                // startListener is safe to call inside this getter because _current is already
                // assigned at that point.
                if (_current == null)
                {
                    _current = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IPEndPoint localIP = new IPEndPoint(IPAddress.Loopback, 0);
                    _current.Bind(localIP);
                    _current.Listen(1000);
                    _current.DontFragment = true;

                    startListener();
                    _current.NoDelay = true;
                }
                return _current;
            }
        }

        static void startListener()
        {
            current.ReceiveBufferSize = size;
            // Accepts the next connection and receives up to size bytes in the same operation.
            current.BeginAccept(size, new AsyncCallback(acceptCallback), null);
        }


       static void acceptCallback(IAsyncResult acceptresult)
        {
            Stopwatch s = new Stopwatch();
            s.Start();

            byte[] buffer;
            Socket device = current.EndAccept(out buffer, acceptresult);
            // The listener is re-armed before the data is handled, so the next connection can be
            // accepted meanwhile.
            startListener();
            if (buffer.Length != size)
            {
                // The code's own comment marks a 23-byte receive as a policy request; it is
                // answered with the fixed policy XML, terminated by a zero byte, and the
                // connection is closed.
                if (buffer.Length == 23)
                {
                    //Policy
                    var str = ASCIIEncoding.ASCII.GetString(buffer);
                    byte[] xmlBytes = System.Text.ASCIIEncoding.ASCII.GetBytes("<cross-domain-policy><allow-access-from domain=\"" + "*" + "\" to-ports=\"" + "*" + "\" /></cross-domain-policy>" + '\0');
                    device.Send(xmlBytes);
                    device.Close();
                    return;

                }
                else
                {
                    Console.WriteLine("Wierdness");
                }
            }
            device.Close();
            s.Reset();
            s.Start();

            // Convert to Bitmap
            if (buffer.Length == size)
            {
                // Only a receive of exactly size bytes counts as a frame; shorter data is dropped
                // after the connection is closed.
                updateCurrentImage(buffer);


            }

        }

        internal static PageEditorControl Editor;

        static Socket _current;

        public static Form FormToInvokeFrom;

        /// <summary>
        /// Expected frame length in bytes; GetImage can replace it.
        /// </summary>
        static int size = 19200000;

        public static Image CurrentImage
        {
            get { return currentSnapShot ; }
        }
        public static void UpdateImage()
        {
            if (ImageUpdatedStatic != null)
            {
                // Nothing is requested when there are no subscribers.
                timer.Stop();
                timer.Start();
            }
        }

        static void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            Editor.AS_UpdateImage(Port);
            
        }

        internal static void GetImage(string param)
        {
            try
            {
                string[] values = param.Split('|');

                // The first '|'-separated field becomes the new expected frame length.
                int num = int.Parse(values[0]);
                size = num;
            }
            catch (SocketException ex)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(ex.Message);
                builder.AppendLine();
                builder.AppendLine(ex.StackTrace);

                if (ex.InnerException != null)
                {
                    builder.AppendLine();
                    builder.AppendLine("Inner Exception:");
                    builder.AppendLine(ex.InnerException.Message);
                    builder.AppendLine();
                    builder.AppendLine(ex.InnerException.StackTrace);
                }

                Console.WriteLine(builder.ToString());
            }
        }

        static void updateCurrentImage(byte[] b)
        {
            CopyDataToBitmap(b);
            beginnotify();
        }

        static void beginnotify()
        {
            if(ImageUpdatedStatic == null)
            {
                return;
            }

            if(FormToInvokeFrom == null)
            {
                return;
            }


            if (FormToInvokeFrom.InvokeRequired)
            {
                // The accept callback runs off the UI thread, so the event is posted to the form's
                // thread.
                FormToInvokeFrom.BeginInvoke(new EventHandler(notify));
            }

            else
            {
                notify(null, null);
            }
        }

        static void notify(object o, EventArgs e)
        {
            ImageUpdatedStatic(null, null);
        }

        static Bitmap currentSnapShot;



        static  Bitmap CopyDataToBitmap(byte[] data)
        {
            Stopwatch s = new Stopwatch();
            s.Start();
            //transpose flash rgb order to dotnet rgb order, in place.
            for (int i = 0; i < data.Length; i += 4)
            {
                byte t = data[i];
                data[i] = data[i + 3];
                data[i + 3] = t;
                t = data[i + 2];
                data[i + 2] = data[i + 1];
                data[i + 1] = t;
            }

            // Fixed at 800x600, so extra data is cut off by the length below. Each frame is written
            // into a new bitmap, and the UI keeps reading the previous one until it is swapped in.
            Bitmap bmp = new Bitmap(800, 600, PixelFormat.Format32bppArgb);
            BitmapData bmpData =
                  bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly,
                          bmp.PixelFormat);
                // Copies no more than the bitmap holds, so a longer buffer is cut off and a
                // shorter one leaves the remaining pixels unwritten.
                int length = Math.Min(data.Length, Math.Abs(bmpData.Stride) * bmp.Height);
                Marshal.Copy(data, 0, bmpData.Scan0, length);
                

            bmp.UnlockBits(bmpData);
            currentSnapShot = bmp;

          



            return bmp;
        }




    }
}
