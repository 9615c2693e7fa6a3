/*
 * Runs the receiving end of a named pipe. StartListener creates a duplex, message-mode pipe and
 * then loops: it accepts one client at a time, reads one length-prefixed UTF-8 message, flushes,
 * disconnects and passes the text to a thread-pool worker. The worker parses the text with
 * ServiceCommandAnalysis.AnalyzeRequestCommand and raises CommandReceived, so handlers run off the
 * listening thread and may overlap each other. StartListener blocks its caller until
 * TurnOffListener clears isExitListener and connects once to release the waiting ConnectNamedPipe.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Threading;

using log4net;

using EvveNex.Command;
using EvveNex.NamedPipeLib;


namespace EvveNex.ServiceCommand
{
    public class ServiceCommandListener
    {
        /// <summary>
        /// Handlers receive the parsed command on a thread-pool thread, not on the thread that
        /// called StartListener.
        /// </summary>
        public delegate void EventCommandReceived(CommondStructure receivedCommand);
        public event EventCommandReceived CommandReceived;

        /// <summary>
        /// The logger is static but assigned in each constructor, so all instances share one logger
        /// named after the executing assembly.
        /// </summary>
        private static ILog _log = null;

        /// <summary>
        /// 插件端命令管道
        /// </summary>
        private string AddInPipeName = @"\\.\pipe\AddInPipe";

        public ServiceCommandListener()
        {
            _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
        }

        /// <summary>
        /// Despite the name, the loop runs while this is true; TurnOffListener sets it false and
        /// connects once so a loop waiting for a client wakes and rechecks it.
        /// </summary>
        private volatile bool isExitListener = true;

        /// <summary>
        /// 每次从管道读取的字节数
        /// </summary>
        private const int READ_CHUNK_SIZE = 1024;

        /// <summary>
        /// 启动监听
        /// </summary>
        public void StartListener()
        {
            uint errcode = 0;

            // 0xFF is the Win32 value for unlimited instances, but only this one handle is
            // created, so clients are served one after another; in and out buffers are 1024 bytes
            // each.
            IntPtr listenPipeHandle = NamedPipeNative.CreateNamedPipe(
                                                                        this.AddInPipeName,
                                                                        NamedPipeNative.PIPE_ACCESS_DUPLEX,
                                                                        NamedPipeNative.PIPE_TYPE_MESSAGE | NamedPipeNative.PIPE_READMODE_MESSAGE | NamedPipeNative.PIPE_WAIT,
                                                                        0xFF,
                                                                        1024,
                                                                        1024,
                                                                        0,
                                                                        IntPtr.Zero);

            // CreateNamedPipe reports failure as INVALID_HANDLE_VALUE (-1), and zero is treated as
            // failure too; either way the method returns without entering the loop.
            if (listenPipeHandle == IntPtr.Zero || listenPipeHandle.ToInt32() == -1)
            {
                errcode = NamedPipeNative.GetLastError();
                _log.Error(string.Format("Server Named pipe Start Error,Errcode: {0},Exit.", errcode));

                return;
            }

            _log.Info(string.Format("Server Named pipe [{0}] Start Success.", this.AddInPipeName));

            while (this.isExitListener)
            {
                if (_log.IsDebugEnabled)
                    _log.Debug("Server Named pipe is waiting and listening......");

                // Blocks until a client opens the pipe. If a client connected before this call, it
                // returns false with ERROR_PIPE_CONNECTED, which still counts as a connection.
                bool flag = NamedPipeNative.ConnectNamedPipe(listenPipeHandle, null);
                errcode = NamedPipeNative.GetLastError();

                if (flag || errcode == NamedPipeNative.ERROR_PIPE_CONNECTED)
                {
                    // The whole message is read on this thread before disconnecting, so a slow
                    // client holds up every later client.
                    string commond = readMessage(listenPipeHandle);
                    //刷新缓冲区,将管道中的现有数据发送到客户端，并在继续执行前等待客户端读取完该数据  
                    NamedPipeNative.FlushFileBuffers(listenPipeHandle);
                    //关闭该套接字  
                    NamedPipeNative.DisconnectNamedPipe(listenPipeHandle);

                    //交给指定线程去处理
                    if (!string.IsNullOrEmpty(commond))
                    {
                        // Only parsing and event raising move to the pool. An empty result, which
                        // includes every read failure, is dropped here after readMessage has
                        // logged it.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(callBackProcess), commond);
                    }
                }
                else
                {
                    // A failed connect is only logged, and the loop waits for the next client.
                    _log.Warn(string.Format("Get new connection Error,Error code: {0}", errcode));
                }
            }

            NamedPipeNative.CloseHandle(listenPipeHandle);

            _log.Info("Server Named pipe Closed.");
        }

        /// <summary>
        /// 停止监听
        /// </summary>
        public void TurnOffListener()
        {
            // The flag is cleared before connecting so that the woken loop sees false as soon as
            // ConnectNamedPipe returns.
            this.isExitListener = false;
            // A loop waiting for a client wakes on this connection and rechecks the flag.
            IntPtr wakeHandle = NamedPipeNative.CreateFile(this.AddInPipeName,
                                                           NamedPipeNative.GENERIC_READ | NamedPipeNative.GENERIC_WRITE, 0, null,
                                                           NamedPipeNative.OPEN_EXISTING, 0, 0);
            // The wake handle is closed immediately, so the woken loop gets no command from this
            // connection.
            NamedPipeNative.CloseHandle(wakeHandle);
        }

        //---------------------以下为私有方法----------------------//
        /// <summary>
        /// 服务端管道收到消息函数
        /// </summary>
        private string readMessage(object arg)
        {
            IntPtr listenPipeHandle = (IntPtr)arg;

            bool flag = true;
            uint errcode = 0;
            uint nBytesToRead = 0;

            byte[] lpBytesRead = new byte[4];

            byte[] cbReadMessageHeadlen = new byte[4];

            //Read message head [4 bytes]: length of the message
            flag = NamedPipeNative.ReadFile(listenPipeHandle, cbReadMessageHeadlen, 4, lpBytesRead, 0);

            if (!flag)
            {
                errcode = NamedPipeNative.GetLastError();
                _log.Error(string.Format("<NamedPipeNative.ReadFile> read message head length error,  errcode: {0}", errcode));
                return string.Empty;
            }

            try
            {
                // BitConverter uses machine byte order, as the transmitter's header does; on a
                // little-endian machine the bytes 05 00 00 00 give 5.
                nBytesToRead = BitConverter.ToUInt32(cbReadMessageHeadlen, 0);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return string.Empty;
            }

            if (_log.IsDebugEnabled)
                _log.Debug(string.Format("Ready to read {0} bytes from buffer", nBytesToRead));

            byte[] cbReadMessage;

            using (MemoryStream messageStream = new MemoryStream())
            {
                byte[] chunk = new byte[READ_CHUNK_SIZE];
                uint remaining = nBytesToRead;

                // On a message pipe, a read smaller than the rest of the message fails with
                // ERROR_MORE_DATA but still fills the chunk, and the loop continues. That error is
                // treated as fatal when this chunk was meant to finish the body, and so is any
                // other error code.
                while (remaining > 0)
                {
                    uint toRead = Math.Min(remaining, (uint)chunk.Length);

                    flag = NamedPipeNative.ReadFile(listenPipeHandle, chunk, toRead, lpBytesRead, 0);

                    if (!flag)
                    {
                        errcode = NamedPipeNative.GetLastError();
                        if (errcode != NamedPipeNative.ERROR_MORE_DATA || toRead == remaining)
                        {
                            _log.Error(string.Format("<NamedPipeNative.ReadFile> read message error,  errcode: {0}", errcode));
                            return string.Empty;
                        }
                    }

                    // lpBytesRead receives the native byte count as four bytes. It is capped at
                    // toRead so that Write never copies past the data just read.
                    uint bytesRead = BitConverter.ToUInt32(lpBytesRead, 0);
                    if (bytesRead > toRead)
                        bytesRead = toRead;

                    messageStream.Write(chunk, 0, (int)bytesRead);
                    remaining -= bytesRead;

                    // A successful read means the pipe message has ended, so the loop stops even
                    // if fewer bytes than the header promised have arrived; a zero-byte read also
                    // stops it. For a 3000-byte body: 1024 (more data), 1024 (more data), then 952
                    // succeeds and the loop ends.
                    if (flag || bytesRead == 0)
                        break;
                }

                cbReadMessage = messageStream.ToArray();
            }

            string messageText = Encoding.UTF8.GetString(cbReadMessage);

            return messageText;
        }

        /// <summary>
        /// Runs on a pool thread. With no subscriber the text is not parsed at all, and a null
        /// parse result is never raised.
        /// </summary>
        private void callBackProcess(object arg)
        {
            if (this.CommandReceived != null)
            {
                string commondText = arg.ToString();

                CommondStructure command = ServiceCommandAnalysis.AnalyzeRequestCommand(commondText);

                if (command != null)
                    this.CommandReceived(command);
            }
        }

    }
}
