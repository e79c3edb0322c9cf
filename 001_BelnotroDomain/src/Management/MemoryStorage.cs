using System;
using System.Collections.Generic;
using System.IO;
using Belnotro.Domain.Model;
using System.Net.Sockets;
using System.Text;


namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Represents a temporary file storage, should there be a need, each model inherits the current memory storage.
    /// </summary>
    public sealed class MemoryStorage
    {
        #region Private members
        //The web server only serves files from the memory storage
        private static MiniWebSite sm_web = new MiniWebSite();

        //The current memory storage
        private static MemoryStorage sm_current = new MemoryStorage("Current");

        //The global memory storage
        private static MemoryStorage sm_global = new MemoryStorage("Global");


        /// <summary>
        /// Keys are stored lower-cased by PutFile, and Exists, GetFile and Delete lower-case their
        /// argument. Names therefore match regardless of case.
        /// </summary>
        private Dictionary<string, BinaryReference> m_files
            = new Dictionary<string, BinaryReference>();


        //Static current file storage name
        private const string MemoryStorageCurrentName = "Current";

        //Static global file storage name
        private const string MemoryStorageGlobalName = "Global";

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the current memory storage
        /// </summary>
        /// <value>The current memory storage.</value>
        public static MemoryStorage Current
        {
            get { return sm_current; }
            set { sm_current = value; }
        }

        /// <summary>
        /// Gets or sets the global memory storage.
        /// </summary>
        /// <value>The global memory storage.</value>
        public static MemoryStorage Global
        {
            get { return sm_global; }
            set { sm_global = value; }
        }

        #endregion

        #region Constructor

        public MemoryStorage(string name)
        {
            Name = name;
        }

        public string Name
        {
            get;
            set;
        }


        public BinaryReference this[string index]
        {
            get { return GetFile(index); }
            set { PutFile(index, value); }
        }


        #endregion

        #region Clear

        /// <summary>
        /// Clears the specified file storage removing all files
        /// </summary>
        public void Clear()
        {
            m_files.Clear();
        }

        #endregion

        #region File Names

        private List<string> GetFileNames()
        {
            if (this == Global)
            {
                return new List<string>(m_files.Keys);
            }

            // The Global names come first, then this storage's own. A name present in both appears
            // twice.
            List<string> gNames = Global.GetFileNames();
            gNames.AddRange(m_files.Keys);
            return gNames;
        }

        public List<string> GetFileNames(string path)
        {
            List<string> names = new List<string>();
            foreach (string name in m_files.Keys)
            {
                if (name.StartsWith(path, StringComparison.CurrentCultureIgnoreCase))
                {
                    names.Add(name);
                }
            }
            if (this != Global)
            {
                // Matches from Global are included, so the result covers names this storage does
                // not itself hold.
                names.AddRange(Global.GetFileNames(path));
            }
            return names;
        }
        #endregion

        #region Working with files
        public void WriteAllFiles(string destinationPath)
        {
            // Every name comes from a key, so GetFile never returns null here. Names held in both
            // storages are written twice, and the local copy is written last.
            WriteFiles(this.GetFileNames(), destinationPath);
        }

        private void WriteFiles(List<string> sourceFiles, string destinationPath)
        {
            foreach (string file in sourceFiles)
            {
                // Names are relative paths, so "img\a.swf" lands in destinationPath\img\a.swf. Its
                // folder is created on demand.
                string destinationFile = Path.Combine(destinationPath, file);
                string destinationFolder = Path.GetDirectoryName(destinationFile);
                if (Directory.Exists(destinationFolder) == false)
                {
                    Directory.CreateDirectory(destinationFolder);
                }
                BinaryReference br = GetFile(file);
                br.CopyTo(destinationFile, true);
            }
        }

        /// <summary>
        /// Gets the base URL.
        /// </summary>
        /// <returns></returns>
        public static string GetBaseUrl()
        {
            // sm_web is created along with the type, so the listener is running and Port holds the
            // bound port by the time this returns.
            return "http://localhost:" + sm_web.Port;
        }

        #endregion

        #region File Operations
        /// <summary>
        /// Returns true if the in memory file exists, otherwise false.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>bool</returns>
        public bool Exists(string file)
        {

            if (this == Global)
            {
                return m_files.ContainsKey(file.ToLower());
            }

            // Global is checked first, but the result is true if either storage holds the file.
            if (Global.Exists(file) == true)
            {
                return Global.Exists(file);
            }
            return m_files.ContainsKey(file.ToLower());
        }

        /// <summary>
        /// Sets the specified memory reference as a file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="data">The data.</param>
        private void PutFile(string file, BinaryReference data)
        {
            m_files[file.ToLower()] = data;
        }

        /// <summary>
        /// Gets the file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        private BinaryReference GetFile(string file)
        {
            if (m_files.ContainsKey(file.ToLower()))
            {
                return m_files[file.ToLower()];
            }
            // A local entry shadows a Global entry with the same name.
            if (this != Global && Global.Exists(file))
            {
                return Global[file];
            }
            return null;
        }

        #endregion

        #region Deletion

        /// <summary>
        /// Deletes the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        public void Delete(string path)
        {
            if (m_files.ContainsKey(path.ToLower()))
            {
                m_files.Remove(path.ToLower());
            }
        }

        /// <summary>
        /// Deletes the path.
        /// </summary>
        /// <param name="path">The path.</param>
        public void DeletePath(string path)
        {
            // The names may include Global's, but only this storage's entries are removed. Global
            // is left untouched.
            List<string> fileNames = GetFileNames(path);
            foreach (string fileName in fileNames)
            {
                m_files.Remove(fileName);
            }
        }

        #endregion

        /// <summary>
        /// Disposes the storage
        /// </summary>
        public void Dispose()
        {
            m_files.Clear();
        }
    }


    internal sealed partial class MiniWebSite
    {
        #region Private members

        private TcpListener m_listener;
        private Dictionary<string, MemoryStorage> m_folders = new Dictionary<string, MemoryStorage>();
        private int m_port = 5050;

        #endregion

        #region Constructor

        public MiniWebSite()
        {
            Init();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        #endregion

        #region Private methods / data

        /// <summary>
        /// Inits this instance.
        /// </summary>
        private void Init()
        {
            // Port 0 lets the OS choose a free loopback port. The 5050 default is overwritten on
            // the line after Start.
            m_listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            m_listener.Server.NoDelay = true;
            m_listener.Server.ReceiveBufferSize = 1024;
            m_listener.Server.ReceiveTimeout = 0;
            m_listener.Server.LingerState = new LingerOption(false, 0);
            m_listener.Start(5);
            Port = ((System.Net.IPEndPoint)m_listener.LocalEndpoint).Port;
            DoBeginAcceptSocket();
        }

        /// <summary>
        /// Gets the file from the given path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        private BinaryReference GetFile(string path)
        {
            string folder = string.Empty;
            string file = string.Empty;

            int separatorIndex = path.IndexOf(@"\");
            if (separatorIndex != -1)
            {
                // "fonts\a.swf" splits into folder "fonts" and file "a.swf". With no separator,
                // the folder stays "" and is looked up as is.
                folder = path.Substring(0, separatorIndex);
                file = path.Substring(separatorIndex + 1);
            }

            if (m_folders.ContainsKey(folder))
            {
                return m_folders[folder][file];
            }
            // A path whose first segment is not a registered folder is served whole from the
            // current storage.
            return MemoryStorage.Current[path];
        }

        /// <summary>
        /// Begins the accept socket.
        /// </summary>
        private void DoBeginAcceptSocket()
        {
            m_listener.BeginAcceptSocket(new AsyncCallback(DoAcceptSocketCallback), null);
        }

        /// <summary>
        /// Async Begin Accepting Socket Call
        /// </summary>
        /// <param name="ar">The ar.</param>
        private void DoAcceptSocketCallback(IAsyncResult ar)
        {
            Socket s = m_listener.EndAcceptSocket(ar);
            // The next accept is armed before this request is handled, so other clients are not
            // blocked behind it.
            DoBeginAcceptSocket();
            s.NoDelay = true;
            ProcessSocket(s);
        }

        /// <summary>
        /// Gets the type of the MIME.
        /// </summary>
        /// <param name="sRequestedFile">The s requested file.</param>
        /// <returns></returns>
        public static string GetMimeType(string sRequestedFile)
        {
            // Contains, not EndsWith, is used here, so "x.swf.txt" is still served as Flash.
            // Anything else becomes text/plain.
            if (sRequestedFile.ToLower().Contains(".swf"))
            {
                return "application/x-shockwave-flash";
            }
            else if (sRequestedFile.ToLower().Contains(".flv"))
            {
                return "video/x-flv";
            }
            return "text/plain";
        }

        /// <summary>
        /// Sends the HTTP header.
        /// </summary>
        /// <param name="httpVersion">The HTTP version.</param>
        /// <param name="mimeHeader">The MIME header.</param>
        /// <param name="totalBytes">The total bytes.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="socket">The socket.</param>
        public static void SendHeader(string httpVersion, string mimeHeader, long totalBytes, string statusCode, Socket socket)
        {
            StringBuilder builder = new StringBuilder();
            if (mimeHeader.Length == 0)
            {
                mimeHeader = "text/html";  // Default Mime Type is text/html
            }
            // The status code is joined straight onto the version, which is why callers pass it
            // with a leading space, e.g. "HTTP/1.1" + " 200 OK".
            builder.AppendFormat("{0}{1}", httpVersion, statusCode);
            builder.AppendLine();
            builder.AppendLine("Server: cx1193719-b");
            builder.AppendFormat("Content-Type: {0}", mimeHeader);
            builder.AppendLine();
            builder.AppendLine("Accept-Ranges: bytes");
            builder.AppendFormat("Content-Length: {0}", totalBytes);
            builder.AppendLine();
            // The blank line ends the header block, and the body follows.
            builder.AppendLine();
            SendToBrowser(builder.ToString(), socket);
        }

        /// <summary>
        /// Sends to browser.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="socket">The socket.</param>
        public static void SendToBrowser(string data, Socket socket)
        {
            if (socket.Connected)
            {
                socket.Send(Encoding.ASCII.GetBytes(data));
            }
        }


        /// <summary>
        /// Processes the given socket.
        /// </summary>
        /// <param name="socket">The socket.</param>
        private void ProcessSocket(Socket socket)
        {
            int requestedMethodIndex = 0;
            if (socket.Connected)
            {
                byte[] bReceive = new byte[1024];
                // Only one receive of up to 1024 bytes is made. The whole buffer is decoded, so
                // sBuffer is always 1024 characters long.
                int totalRecieved = socket.Receive(bReceive, bReceive.Length, SocketFlags.None);
                string sBuffer = Encoding.ASCII.GetString(bReceive);

                if (sBuffer.Substring(0, 3) != "GET")
                {
                    Console.WriteLine("Only Get Method is supported..");
                    socket.Close();
                    return;
                }

                // For "GET /a/b.swf HTTP/1.1", "HTTP" is at 13. The version is "HTTP/1.1", and the
                // file is characters 4 to 11, "/a/b.swf". A result below 5 (including -1) means no
                // path before "HTTP".
                requestedMethodIndex = sBuffer.IndexOf("HTTP", 1);
                if (requestedMethodIndex < 5 || requestedMethodIndex + 8 > sBuffer.Length)
                {
                    socket.Close();
                    return;
                }
                string sResponseHTTPVersion = sBuffer.Substring(requestedMethodIndex, 8);
                string sRequestedFile = sBuffer.Substring(0, requestedMethodIndex - 1).Substring(4);

                // Slashes become backslashes and leading ones are dropped, so "/a/b.swf" becomes
                // "a\b.swf" and the folder split in GetFile can work.
                sRequestedFile = sRequestedFile.Replace("/", @"\");
                while (sRequestedFile.StartsWith(@"\"))
                {
                    sRequestedFile = sRequestedFile.Substring(1);
                }


                int queryIndex = sRequestedFile.IndexOf("?");
                if (queryIndex != -1)
                {
                    sRequestedFile = sRequestedFile.Substring(0, queryIndex);
                }

                string mimeType = GetMimeType(sRequestedFile);

                BinaryReference sendFile = GetFile(sRequestedFile);
                if (sendFile == null)
                {
                    string error = "<H2>404 Error! File Does Not Exists...</H2>";
                    // The message is ASCII, so its character count equals the byte count sent.
                    SendHeader(sResponseHTTPVersion, "", error.Length, " 404 Not Found", socket);
                    SendToBrowser(error, socket);
                }
                else
                {
                    SendHeader(sResponseHTTPVersion, mimeType, sendFile.Length, " 200 OK", socket);
                    SendToBrowser(sendFile, socket);

                }

                // Each connection serves exactly one request and is then closed.
                socket.Close();
            }
        }
        #endregion
    }

}
