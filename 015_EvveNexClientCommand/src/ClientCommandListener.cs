/*
 * Receives the service's response commands over a named pipe and raises CommandReceived with each
 * parsed CommondStructure. StartListener creates the pipe and blocks its calling thread in a loop
 * that accepts one client at a time, reads a single length-prefixed UTF-8 message with
 * readMessage, disconnects, and hands the text to the thread pool. On a pool thread,
 * callBackProcess parses the text with ClientCommandAnalysis and raises the event, so handlers run
 * off the listening thread and may overlap. TurnOffListener clears the loop flag it shares with
 * StartListener and opens a throwaway connection so the blocked loop notices the change.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using EvveNex.NamedPipeLib;
using System.Threading;
using EvveNex.Command;
using log4net;
using System.Reflection;

namespace EvveNex.ClientCommand {
    /// <summary>
    /// 命令监听器
    /// 用于监听客户端来的命令
    /// </summary>
    public class ClientCommandListener {
        /// <summary>
        /// 命令接收完成事件委托
        /// </summary>
        /// <param name="receivedCommand">解析后的命令结构体</param>
        public delegate void EventCommandReceived(CommondStructure receivedCommand);

        /// <summary>
        /// 命令接收完成事件
        /// </summary>
        public event EventCommandReceived CommandReceived;

        /// <summary>
        /// Service 端创建的管道名称
        /// </summary>
        private String AddInPipeName = @"\\.\pipe\ServicePipe";

        /// <summary>
        /// While this is true, StartListener keeps accepting connections; TurnOffListener sets it
        /// to false, and StartListener sets it back to true on entry.
        /// </summary>
        private bool isExitListener = true;

        /// <summary>
        /// 每次从管道读取的字节数
        /// </summary>
        private const int READ_CHUNK_SIZE = 1024;

        /// <summary>
        /// Static, so every instance shares one logger, and each constructor reassigns it.
        /// </summary>
        private static ILog _log = null;

        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClientCommandListener() {
            _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
        }

        #endregion

        #region Method

        /// <summary>
        /// 开始监听管道中是否有客户端发送的命令
        /// </summary>
        public void StartListener() {
            UInt32 dwError = 0;
            // A restart after TurnOffListener listens again.
            isExitListener = true;
            // One duplex message-mode handle with 1024-byte in and out buffers is reused for every
            // client; the name allows up to 255 instances, but only this one is created here.
            IntPtr hPipe = NamedPipeNative.CreateNamedPipe(this.AddInPipeName,
                                                          (UInt32)PipeOpenMode.PIPE_ACCESS_DUPLEX,
                                                          (UInt32)(PipeMode.PIPE_TYPE_MESSAGE | PipeMode.PIPE_READMODE_MESSAGE),
                                                          255, 1024, 1024, 0, IntPtr.Zero);
            //创建失败
            if (hPipe == IntPtr.Zero || hPipe.ToInt32() == -1) {
                dwError = NamedPipeNative.GetLastError();
                _log.Error(string.Format("Server Named pipe Start Error,Errcode: {0},Exit.", dwError));
                return; //创建时错返回
            }
            _log.Info(string.Format("Server Named pipe [{0}] Start Success.", AddInPipeName));
            // The flag is checked between connections; TurnOffListener connects once to wake a
            // blocked ConnectNamedPipe.
            while (isExitListener) {
                if (_log.IsDebugEnabled) {
                    _log.Debug("Server Named pipe is waiting and listening......");
                }

                // Blocks until a client connects; ERROR_PIPE_CONNECTED means a client connected
                // before this call, and it counts as success.
                bool connected = NamedPipeNative.ConnectNamedPipe(hPipe, null);
                dwError = NamedPipeNative.GetLastError();
                //连接成功
                if (connected || (dwError == NamedPipeNative.ERROR_PIPE_CONNECTED)) {
                    // Only one message is read per connection and nothing is written back, so each
                    // client delivers at most one command.
                    string commandText = readMessage(hPipe);
                    NamedPipeNative.FlushFileBuffers(hPipe);
                    // The handle has to be disconnected before ConnectNamedPipe can accept the
                    // next client on it.
                    NamedPipeNative.DisconnectNamedPipe(hPipe);

                    if (!string.IsNullOrEmpty(commandText)) {
                        // Parsing and the event run on a pool thread so the loop can go back to
                        // waiting at once; as a result, events for successive commands may arrive
                        // out of order.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(callBackProcess), commandText);
                    }
                } else {
                    _log.Warn(string.Format("Get new connection Error,Error code: {0}", dwError));
                }
            }

            //关闭管道
            NamedPipeNative.CloseHandle(hPipe);
            _log.Info("Server Named pipe Closed.");
        }

        /// <summary>
        /// 关闭监听器，下次监听时会退出
        /// </summary>
        public void TurnOffListener() {
            isExitListener = false;
            // A loop waiting for a client wakes on this connection and rechecks the flag.
            IntPtr wakeHandle = NamedPipeNative.CreateFile(AddInPipeName,
                                                           NamedPipeNative.GENERIC_READ | NamedPipeNative.GENERIC_WRITE, 0, null,
                                                           NamedPipeNative.OPEN_EXISTING, 0, 0);
            NamedPipeNative.CloseHandle(wakeHandle);
        }
        #endregion

        #region Tools

        /// <summary>
        /// 从命名管道中读取内容
        /// </summary>
        /// <param name="arg">命名管道句柄</param>
        private string readMessage(object arg) {
            IntPtr pipeHandle = (IntPtr)arg;
            bool isSuccess = true;
            uint dwError = 0;
            uint length = 0;
            byte[] readedByteLength = new byte[4]; //用于存储实际读取到的字节数

            /*先读取将要传输过来的消息长度*/
            byte[] headLength = new byte[4]; //用于存储消息内容的长度
            // The first 4 bytes are the body length written by the sender, read in the machine's
            // byte order: bytes 0A 00 00 00 mean 10 bytes on a little-endian machine.
            isSuccess = NamedPipeNative.ReadFile(pipeHandle, headLength, 4, readedByteLength, 0);
            if (!isSuccess) {
                dwError = NamedPipeNative.GetLastError();
                _log.Error(string.Format("<NamedPipeNative.ReadFile> read message head length error,  errcode: {0}", dwError));
                return string.Empty;
            }
            try {
                length = BitConverter.ToUInt32(headLength, 0);
            } catch (Exception ex) {
                _log.Error(ex);
                return string.Empty;
            }

            if (_log.IsDebugEnabled) {
                _log.Debug(string.Format("Ready to read {0} bytes from buffer", length));
            }

            byte[] chunk = new byte[READ_CHUNK_SIZE];
            using (MemoryStream content = new MemoryStream()) { //用于存储消息内容
                uint remaining = length;
                // In message mode, a read smaller than the message fails with ERROR_MORE_DATA but
                // still fills the chunk, so the loop continues; a successful read marks the end of
                // the message. For a 2500-byte body the reads are 1024 (more data), 1024 (more
                // data), then 452 with success.
                while (remaining > 0) {
                    uint toRead = Math.Min(remaining, (uint)chunk.Length);
                    isSuccess = NamedPipeNative.ReadFile(pipeHandle, chunk, toRead, readedByteLength, 0);
                    if (!isSuccess) {
                        dwError = NamedPipeNative.GetLastError();
                        if (dwError != NamedPipeNative.ERROR_MORE_DATA) {
                            _log.Error(string.Format("<NamedPipeNative.ReadFile> read message error,  errcode: {0}", dwError));
                            return string.Empty;
                        }
                    }

                    // The reported count is capped at toRead, so the write into content never goes
                    // past the filled part of the chunk.
                    uint readCount = Math.Min(BitConverter.ToUInt32(readedByteLength, 0), toRead);
                    content.Write(chunk, 0, (int)readCount);
                    remaining -= readCount;

                    // A zero-byte read also stops the loop, so the text can hold fewer bytes than
                    // the header announced.
                    if (isSuccess || readCount == 0) {
                        break; //消息已读完
                    }
                }

                // A zero length skips the loop and returns an empty string, which StartListener
                // does not queue.
                string commandText = Encoding.UTF8.GetString(content.ToArray());
                return commandText;
            }
        }

        /// <summary>
        /// 解析命令文本并激活命令接收完成事件
        /// </summary>
        /// <param name="arg">命令文本，用于分析为命令结构体</param>
        private void callBackProcess(object arg) {
            // With no subscriber, the text is dropped without being parsed.
            if (this.CommandReceived != null) {
                string commandText = arg.ToString();

                CommondStructure commondStructure = ClientCommandAnalysis.AnalyzeResponseCommand(commandText);
                if (commondStructure != null) {
                    //激活命令接收完成事件
                    this.CommandReceived(commondStructure);
                }
            }
        }

        #endregion
    }
}
