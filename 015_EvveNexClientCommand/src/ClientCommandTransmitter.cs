/*
 * Sends one request command to the service over the service's named pipe. SendCommand builds the
 * text with ClientCommandAnalysis.AssembleRequestCommand, waits up to DEFAULT_TIMEOUT milliseconds
 * for the pipe, connects, sets the handle to message-read mode, writes a 4-byte length and then
 * the UTF-8 body as two writes, and closes the handle. This is the same length-then-body layout
 * that readMessage reads on the listening side. FireSendCommandCompleted is raised synchronously
 * on the caller's thread, and only after both writes succeed.
 */
using System;
using System.Text;
using EvveNex.NamedPipeLib;
using EvveNex.Command;
using log4net;
using System.Reflection;

namespace EvveNex.ClientCommand{
    /// <summary>
    /// 命令发送器
    /// 用于向服务端发送命令
    /// </summary>
    public class ClientCommandTransmitter {
        /// <summary>
        /// 命令发送完成事件委托
        /// </summary>
        public delegate void EventSendCommandCompleted(string command);
        /// <summary>
        /// 命令发送完成事件
        /// </summary>
        public event EventSendCommandCompleted FireSendCommandCompleted;

        /// <summary>
        /// 常量，信息发送超时时间：毫秒
        /// </summary>
        public const int DEFAULT_TIMEOUT = 100;

        /// <summary>
        /// 服务端接收指令管道名字
        /// </summary>
        private String _servicePipeName = @"\\.\pipe\AddInPipe";

        #region Construct

        /// <summary>
        /// 构造函数
        /// </summary>
        static private ILog _log = null;
        /// <summary>
        /// The logger is static and shared, and each new instance reassigns it.
        /// </summary>
        public ClientCommandTransmitter() {
            _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);

        }

        #endregion

        #region Method

        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="commandPara">参数为字符串数组</param>
        public void SendCommand(string commandCode, object commandPara) {
            UInt32 dwError = 0;
            IntPtr pipeHandle = IntPtr.Zero;
            try {
                //解读命令
                string command = ClientCommandAnalysis.AssembleRequestCommand(commandCode, commandPara);
                // An empty code gives empty text, and the method returns before touching the pipe;
                // the finally block still runs, with IntPtr.Zero.
                if (string.IsNullOrEmpty(command)) {
                    return;
                }
                // The length header counts UTF-8 bytes, not characters: "RQ0500|3|abc" is 12
                // bytes, so the header is 0C 00 00 00 on a little-endian machine.
                byte[] buffer = Encoding.UTF8.GetBytes(command);
                // Waits at most DEFAULT_TIMEOUT, 100 ms, for a free instance of the service pipe.
                bool isSuccess = NamedPipeNative.WaitNamedPipe(_servicePipeName, DEFAULT_TIMEOUT);

                if (isSuccess) {
                    pipeHandle = NamedPipeNative.CreateFile(_servicePipeName,
                                                            NamedPipeNative.GENERIC_READ | NamedPipeNative.GENERIC_WRITE, 0, null,
                                                            NamedPipeNative.OPEN_EXISTING, 0, 0);
                    if (pipeHandle.ToInt32() == -1) {
                        dwError = NamedPipeNative.GetLastError();
                        _log.Error(string.Format("<NamedPipeNative.CreateFile> Create Named Pipe Error,errcode: {0}", dwError));
                        return; //创建文件错误，退出
                    }
                }

                // Sets the client handle to read whole messages.
                uint pipeMode = NamedPipeNative.PIPE_READMODE_MESSAGE;
                isSuccess = NamedPipeNative.SetNamedPipeHandleState(pipeHandle, ref pipeMode, IntPtr.Zero, IntPtr.Zero);
                if (!isSuccess) {
                    dwError = NamedPipeNative.GetLastError();
                    _log.Error(string.Format("<NamedPipeNative.SetNamedPipeHandleState> errcode: {0}", dwError));
                    return; //设置管道状态错误
                }

                UInt32 len = (uint)buffer.Length; //buffer Length
                byte[] readedByteLength = new byte[4]; //用于存储实际读取到的字节数

                /*按命令长度先写入一个int型的长度标记*/
                isSuccess = NamedPipeNative.WriteFile(pipeHandle, BitConverter.GetBytes(len), 4, readedByteLength, 0);
                if (!isSuccess) {
                    dwError = NamedPipeNative.GetLastError();
                    _log.Error(string.Format("<NamedPipeNative.WriteFile> write message head length error,  errcode: {0}", dwError));
                    return; //写入命令长度错误
                }

                /* 写文件，长度等于消息头长度*/
                isSuccess = NamedPipeNative.WriteFile(pipeHandle, buffer, len, readedByteLength, 0);
                if (!isSuccess) {
                    dwError = NamedPipeNative.GetLastError();
                    _log.Error(string.Format("<NamedPipeNative.WriteFile> write message error, errcode: {0}", dwError));
                    return;  //写入操作错误
                }

                //命令发送完成，激活事件
                if (this.FireSendCommandCompleted != null) {
                    // Raised with the assembled text, for example "RQ01|", not with the bare code.
                    this.FireSendCommandCompleted(command);//触发事件
                }
            } finally {
                // The handle is closed on every path, including the early returns, so each call
                // opens and uses a fresh connection.
                NamedPipeNative.CloseHandle(pipeHandle);
            }
        }
        #endregion
    }
}
