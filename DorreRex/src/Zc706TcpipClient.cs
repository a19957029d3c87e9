using System;
using System.Net.Sockets;
using System.Text;

namespace DorreRex
{
    /// <summary>
    /// Zc706 specific TCPIP Client (only support one instance for command server)
    /// </summary>
    public sealed class Zc706TcpipClient
    {
        private Socket Client;

        private string ipAddr;
        private int port;
        // A view's capture thread and the UI thread share the link: one query at a time, so each
        // reads the reply to its own line.
        private readonly object queryLock = new object();

        /// <summary>
        /// The query lock, held by a caller across one whole exchange (the query, its binary block
        /// and the closing reply), so that no other thread's query comes in between.
        /// </summary>
        public object ExchangeLock { get { return queryLock; } }

        /// <summary>
        /// Single shared instance; the private constructor keeps callers on Instance, so all code
        /// uses one socket.
        /// </summary>
        private static readonly Zc706TcpipClient _instance = new Zc706TcpipClient();

        /// <summary>
        /// Constructor
        /// </summary>
        private Zc706TcpipClient()
        {
            // Set default values
            ipAddr = "";
            port = 0;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~Zc706TcpipClient()
        {
            // Disconnect swallows exceptions, so this finalizer does not throw. The static field
            // keeps the instance alive until the app domain unloads.
            Disconnect();
        }

        public static Zc706TcpipClient Instance
        {
            get { return _instance; }
        }

        public bool Connected
        {
            get
            {
                // Client stays null until the first Connect.
                if (Client == null)
                {
                    return false;
                }
                return Client.Connected;
            }
        }

        /// <summary>
        /// Set/Get the receive timeout of the TCPIP connection
        /// </summary>
        public int ReceiveTimeout
        {
            // Requires a prior Connect; Client is null before that.
            get { return Client.ReceiveTimeout; }
            set { Client.ReceiveTimeout = value; }
        }

        /// <summary>
        /// Initiate a TCPIP connection
        /// </summary>
        /// <param name="ipAddr">IP address string</param>
        /// <param name="port">port number, integer</param>
        /// <returns>Returns true upon establishing a conection or false if connection not established.</returns>
        public bool Connect(string ipAddr, int port)
        {
            // An open connection is shut down first; a new socket is then always created.
            if (Client != null && Client.Connected)
            {
                Disconnect();  // Need to dispose in order to connect.
            }
            Client = new Socket(AddressFamily.InterNetwork,
                                SocketType.Stream, ProtocolType.Tcp);

            IAsyncResult result = Client.BeginConnect(ipAddr, port, null, null);

            // Waits at most 5000 ms for the connect. On success the receive timeout is also set to
            // 5000 ms, so every later Receive throws SocketException after 5 s without data.
            bool success = result.AsyncWaitHandle.WaitOne(5000, true) && Client.Connected;

            if (!success)
            {
                // On timeout or a refused connection the stored address and port stay as they were.
                return false;
            }
            else
            {
                // Set default receive timeout
                Client.ReceiveTimeout = 5000;

                this.ipAddr = ipAddr;
                this.port = port;
                return true;
            }
        }

        /// <summary>
        /// Close the TCPIP connection
        /// </summary>
        public void Disconnect()
        {
            if (Client != null)
            {
                try
                {
                    // Address and port are cleared before the socket calls, so they reset even if
                    // Close throws.
                    ipAddr = "";
                    port = 0;

                    // Shutdown is called only on a connected socket; the catch below discards any
                    // socket error.
                    if (Client.Connected)
                    {
                        Client.Shutdown(SocketShutdown.Both);
                    }
                    Client.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Write the string to the device and append the message with '\n'
        /// </summary>
        /// <param name="writeString">string to write</param>
        public void Write(string writeString)
        {
            if (this.Connected == false)
            {
                throw new InvalidOperationException("Can not perform TCPIP Write because no connection exists.");
            }

            // Convert string to a byte array for send
            Byte[] tempByteArray = Encoding.ASCII.GetBytes(writeString + '\n');
            // Appends '\n' as the message terminator. Encoding.ASCII turns non-ASCII characters
            // into '?'.
            Client.Send(tempByteArray);
        }

        /// <summary>
        /// Write binary data to the device
        /// </summary>
        /// <param name="DataToWrite">data to be written</param>
        public void WriteBinary(byte[] DataToWrite)
        {
            if (this.Connected == false)
            {
                throw new InvalidOperationException("Can not perform TCPIP WriteHex because no connection exists.");
            }

            // Saves the current send timeout and sets 0, which means no timeout, so a large block
            // is not cut off; the saved value is restored after the send.
            int originalReceiveTimeout = Client.SendTimeout;
            Client.SendTimeout = 0;

            // Send data
            Client.Send(DataToWrite);

            Client.SendTimeout = originalReceiveTimeout;
        }
        /// <summary>
        /// Read a string from the device.  Returned string
        /// will terminate in '\n' if the message buffer is large
        /// enough. Use multiple reads as needed to get the entire
        /// response
        /// </summary>
        /// <returns>read string</returns>
        public string Read()
        {
            if (this.Connected == false)
            {
                throw new InvalidOperationException("Can not perform TCPIP read because no connection exists.");
            }

            StringBuilder returnString = new StringBuilder();

            Byte[] tempByteArray = new Byte[1024];

            // One Receive returns what is available, up to 1024 bytes. A long reply needs several
            // Read calls; 0 bytes, an empty string, means the peer closed.
            int bytesRead = Client.Receive(tempByteArray);
            returnString.Append(Encoding.ASCII.GetString(tempByteArray, 0, bytesRead));

            return (returnString.ToString());
        }

        /// <summary>
        /// Read binary data from the device
        /// </summary>
        /// <param name="numBytes">numBytes to read</param>
        /// <returns>read data</returns>
        public byte[] ReadBinary(int numBytes)
        {
            Byte[] tempByteArray = new Byte[numBytes];
            int bytesRead = 0;
            int totalBytes = numBytes;

            // Loops because one Receive can return fewer bytes than asked; each call asks only for
            // the remainder. For example, 4096 requested and 1500 received asks next for 2596 at
            // offset 1500.
            if (this.Connected == true)
            {
                // Tcpip read can require multiple reads on slower CPUs
                do
                {
                    int received = Client.Receive(tempByteArray,
                    bytesRead, totalBytes - bytesRead, SocketFlags.None);
                    if (received == 0 && numBytes > 0)
                    {
                        throw new SocketException((int)SocketError.ConnectionReset);
                    }
                    bytesRead += received;
                } while (bytesRead < numBytes);
            }
            else
            {
                throw new InvalidOperationException("TCPIP Socket not connected");
            }
            return tempByteArray;
        }

        /// <summary>
        /// Read binary data from the device
        /// </summary>
        /// <param name="numBytes">num bytes to read</param>
        /// <param name="readData">out read data</param>
        public void ReadBinary(int numBytes, ref byte[] readData)
        {
            int bytesRead = 0;
            int totalBytes = numBytes;

            if (this.Connected == true)
            {
                // Tcpip read can require multiple reads on slower CPUs
                do
                {
                    // readData must hold at least numBytes bytes; it is filled from index 0.
                    int received = Client.Receive(readData,
                       bytesRead, totalBytes - bytesRead, SocketFlags.None);
                    if (received == 0 && numBytes > 0)
                    {
                        throw new SocketException((int)SocketError.ConnectionReset);
                    }
                    bytesRead += received;
                } while (bytesRead < numBytes);
            }
            else
            {
                throw new InvalidOperationException("TCPIP Socket not connected");
            }
        }

        /// <summary>
        /// Write the string to the device and append the message with '\n', and then read a string from the device.  Returned string
        /// will terminate in '\n' if the message buffer is large
        /// enough. Use multiple reads as needed to get the entire
        /// response
        /// </summary>
        /// <returns>read string</returns>
        /// <param name="writeString">string to write</param>
        public string Query(string writeString)
        {
            // Convert string to a byte array for send
            Byte[] writeByteArray = Encoding.ASCII.GetBytes(writeString + '\n');
            Byte[] tempByteArray = new Byte[1024];

            if (this.Connected == true)
            {
                lock (queryLock)
                {
                    // Send the message to the connected TcpServer.
                    Client.Send(writeByteArray);
                    // Reads once into a 1024-byte buffer; any reply beyond that stays queued for the
                    // next Read.
                    int bytesRead = Client.Receive(tempByteArray);
                    return (Encoding.ASCII.GetString(tempByteArray, 0, bytesRead));
                }
            }
            else
            {
                throw new InvalidOperationException("TCPIP Socket not connected");
            }
        }
    }
}
