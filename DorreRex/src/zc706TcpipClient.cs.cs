using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net.Sockets;


namespace DorreRex
{
    /// <summary>
    /// Class for establishing TCPIP communication with zc706.
    /// </summary>
    public sealed class zc706TcpipClient
    {
        private static readonly zc706TcpipClient _instance = new zc706TcpipClient();
        private Socket client;
        private String ipAddr;
        private Int32 port;

        public static zc706TcpipClient Instance
        {
            get { return _instance; }
        }

        //make this a singleton
        private zc706TcpipClient()
        {
            ipAddr = "";
            port = 0;
        }

        /// <summary>
        /// The finalizer closes the socket. Because the instance is a static singleton, this only
        /// runs at process shutdown.
        /// </summary>
        ~zc706TcpipClient()
        {
            Disconnect();
        }

        public bool Connected
        {
            get
            {
                if (client == null)
                {
                    return false;
                }
                return client.Connected;
            }
        }

        
        public int ReceiveTimeout
        {
            // Throws if Connect has never been called, because client is still null.
            get { return client.ReceiveTimeout; }
            set { client.ReceiveTimeout = value; }
        }

        /// <summary>
        /// Connect to the zc706 via tcpip
        /// </summary>
        /// <param name="ipAddr">ip address</param>
        /// <param name="port">port number</param>
        public bool Connect(String ipAddr, Int32 port)
        {
            bool rtnVal = false;
            // An existing live connection is closed first, so only one socket is in use at a time.
            if (client != null && client.Connected)
            {
                Disconnect();
            }
            client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IAsyncResult result = client.BeginConnect(ipAddr, port, null, null);

            // Waits at most 5000 ms for the connect. On timeout the socket is left in place but
            // Connect returns false and the stored address and port stay unchanged.
            bool success = result.AsyncWaitHandle.WaitOne(5000, true) && client.Connected;
            if (success)
            {
                // Set the Receive Timeout to 5 seconds so that our code doesn't hang waiting for a reply if there was a socket problem
                client.ReceiveTimeout = 5000;
                this.ipAddr = ipAddr;
                this.port = port;
                rtnVal = true;
            }
            return rtnVal;
        }

        /// <summary>
        /// Disconnect from the zc706
        /// </summary>
        public void Disconnect()
        {
            if (client != null)
            {
                try
                {
                    // Address and port are cleared before the shutdown so they are reset even if
                    // the shutdown or close throws.
                    ipAddr = "";
                    port = 0;
                    if (client.Connected)
                    {
                        client.Shutdown(SocketShutdown.Both);
                    }
                    client.Close();
                }
                catch
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Write a string to the terminal and append a newline
        /// </summary>
        /// <param name="writeString">string to write</param>
        public void Write(String writeString)
        {
            // Write to the Terminal
            if (Connected)
            {
                // The terminal requires a newline to terminate the received command.
                Byte[] byData = System.Text.Encoding.ASCII.GetBytes(writeString + "\n");
                client.Send(byData);
            }
            else
            {
                throw new InvalidOperationException("Can not perform TCPIP Write because no connection exists.");
            }
        }

        /// <summary>
        /// Writes the specified bytes to the TCPIP connection.  No data conversion/manipulation is performed.
        /// </summary>
        /// <param name="DataToWrite">byte data to write</param>
        public void WriteHex(Byte[] DataToWrite)
        {
            if (Connected)
            {
                // The previous send timeout is restored afterwards. If Send throws, it stays at
                // infinite.
                int prevTimeout = client.SendTimeout;

                // Setting an infinite timeout so that all of the data can be sent.
                client.SendTimeout = 0;
                client.Send(DataToWrite);
                client.SendTimeout = prevTimeout;
            }
            else
            {
                throw new InvalidOperationException("Can not perform TCPIP WriteHex because no connection exists.");
                
            }
        }

        /// <summary>
        /// Read from the terminal
        /// </summary>
        /// <returns>string of device response</returns>
        public String Read()
        {
            // Read from the Terminal
            String readString;
            if (Connected)
            {
                Byte[] bytes = new Byte[1024];
                // A single Receive returns whatever has arrived, up to 1024 bytes. A longer or
                // fragmented reply may be split across calls. Once the 5000 ms receive timeout set
                // in Connect expires, a SocketException is thrown.
                Int32 bytesReceived = client.Receive(bytes);
                readString = System.Text.Encoding.ASCII.GetString(bytes, 0, bytesReceived);
            }
            else
            {
                throw new InvalidOperationException("Can not perform TCPIP read because no connection exists.");
            }
            return readString;
        }

        /// <summary>
        /// Blocks until exactly numBytes bytes arrive. With numBytes of 0, one zero-length Receive
        /// is still made.
        /// </summary>
        public Byte[] ReadHex(int numBytes)
        {
            Byte[] readBytes = new Byte[numBytes];
            int bytesReceived = 0;
            int totalBytes = numBytes;
            if (Connected)
            {
                do
                {
                    // Receive can return fewer bytes than requested, so it loops until numBytes
                    // are filled. If the peer closes the connection, Receive returns 0 and an
                    // exception is thrown.
                    int received = client.Receive(readBytes, bytesReceived, totalBytes - bytesReceived, SocketFlags.None);
                    if (received == 0 && numBytes > 0)
                    {
                        throw new InvalidOperationException("TCPIP connection closed before all data was received");
                    }
                    bytesReceived += received;
                } while (bytesReceived < numBytes);
            }
            else
            {
                throw new InvalidOperationException("TCPIP Socket not connected");
            }
            return readBytes;

        }

        /// <summary>
        /// Write command to the terminal server and read the response
        /// </summary>
        /// <param name="writeString">cmd with params to send to the terminal server</param>
        /// <returns>string of device response</returns>
        public String Query(String writeString)
        {
            
            // Write to and Read from the Terminal
            String readString;
            if (Connected)
            {
                // The terminal requires a newline to terminate the received command.
                Byte[] byData = System.Text.Encoding.ASCII.GetBytes(writeString + "\n");

                Byte[] bytes = new Byte[1024];
                
                // The command is sent before reading, so the reply taken here is the first data
                // received afterwards. Any earlier unread reply would be returned instead.
                client.Send(byData);

                // Only the first chunk of the reply, at most 1024 bytes, is returned. Any
                // remainder stays queued for the next Read or Query.
                Int32 bytesReceived = client.Receive(bytes);
                readString = System.Text.Encoding.ASCII.GetString(bytes, 0, bytesReceived);

            }
            else
            {
                throw new InvalidOperationException("TCPIP Socket not connected");
            }
            return readString;
        }

    }
}
