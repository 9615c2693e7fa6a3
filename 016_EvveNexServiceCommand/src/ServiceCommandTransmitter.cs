/*
 * Sends one reply command per call to the pipe named by _servicePipeName. SendCommand builds the
 * text with ServiceCommandAnalysis.AssembleResponseCommand, waits briefly for the pipe, opens it
 * and switches the handle to message read mode. It then writes a 4-byte length header and the
 * UTF-8 body as two separate writes, the header-then-body layout ServiceCommandListener reads. On
 * success it raises SendCommandCompleted with the text; each failure is logged and returns, and
 * the handle is closed in finally.
 */
using System;
using System.Reflection;
using System.Text;

using log4net;

using EvveNex.NamedPipeLib;

namespace EvveNex.ServiceCommand
{
    public class ServiceCommandTransmitter
    {
        /// <summary>
        /// Static but assigned in each constructor, so every instance shares one logger named after
        /// the executing assembly.
        /// </summary>
        private static ILog _log = null;

        public ServiceCommandTransmitter()
        {
            _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
        }

        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="commandCode">命令代码</param>
        /// <param name="commandPara">附加参数</param>
        public void SendCommand(string commandCode, object commandPara)
        {
            uint errcode = 0;
            //本次会话的客户端管道句柄
            IntPtr SessionPipeHandle = IntPtr.Zero;

            if (_log.IsDebugEnabled)
                _log.Debug("begin SendCommand");

            try
            {
                string message = ServiceCommandAnalysis.AssembleResponseCommand(commandCode, commandPara);

                if (_log.IsDebugEnabled)
                    _log.Debug(message);

                if (string.IsNullOrEmpty(message))
                {
                    if (_log.IsDebugEnabled)
                        _log.Debug("Message is Empty exit SendCommand");

                    return;
                }

                byte[] sendMessageInfo = Encoding.UTF8.GetBytes(message);

                // Waits up to DEFAULT_TIMEOUT milliseconds for a free pipe instance.
                bool flag = NamedPipeNative.WaitNamedPipe(_servicePipeName, DEFAULT_TIMEOUT);

                if (flag)
                {
                    SessionPipeHandle = NamedPipeNative.CreateFile(_servicePipeName,
                                                                    NamedPipeNative.GENERIC_READ | NamedPipeNative.GENERIC_WRITE,
                                                                    0,
                                                                    null,
                                                                    NamedPipeNative.OPEN_EXISTING,
                                                                    0,
                                                                    0);
                    //INVALID_HANDLE_VALUE=-1
                    if (SessionPipeHandle.ToInt32() == -1)
                    {
                        //CreatFile() faild; INVALID_HANDLE_VALUE and system error set by CreatFile() 
                        errcode = NamedPipeNative.GetLastError();
                        _log.Error(string.Format("<NamedPipeNative.CreateFile> Create Named Pipe Error,errcode: {0}", errcode));
                        return;
                    }
                }

                // Message read mode on this client handle matches a message-type pipe.
                uint nPipeMode = NamedPipeNative.PIPE_READMODE_MESSAGE;
                flag = NamedPipeNative.SetNamedPipeHandleState(SessionPipeHandle,
                                                                ref nPipeMode,
                                                                IntPtr.Zero,
                                                                IntPtr.Zero);
                if (!flag)
                {
                    //SetNamedPipeHandleState faild; error code by GetLastError() return when SetNamePipeHandleState() return false
                    errcode = NamedPipeNative.GetLastError();
                    _log.Error(string.Format("<NamedPipeNative.SetNamedPipeHandleState> errcode: {0}", errcode));
                    return;
                }

                uint nBytesToWrite = (uint)sendMessageInfo.Length;
                byte[] lpBytesWritten = new byte[4];

                // The header and the body are separate writes, so on a message pipe the reader
                // sees two messages. The length is written in machine byte order; an 11-byte body
                // gives 0B 00 00 00 on little-endian.
                flag = NamedPipeNative.WriteFile(SessionPipeHandle, BitConverter.GetBytes(nBytesToWrite), 4, lpBytesWritten, 0);

                if (!flag)
                {
                    errcode = NamedPipeNative.GetLastError();
                    _log.Error(string.Format("<NamedPipeNative.WriteFile> write message head length error,  errcode: {0}", errcode));
                    return;
                }

                flag = NamedPipeNative.WriteFile(SessionPipeHandle, sendMessageInfo, nBytesToWrite, lpBytesWritten, 0);

                if (!flag)
                {
                    errcode = NamedPipeNative.GetLastError();
                    _log.Error(string.Format("<NamedPipeNative.WriteFile> write message error, errcode: {0}", errcode));
                    return;
                }

                if (_log.IsDebugEnabled)
                    _log.Debug(string.Format("Service SendCommand {0}", message) + "Success");

                // Raised on the calling thread, and only after both writes have succeeded.
                if (SendCommandCompleted != null)
                {
                    SendCommandCompleted(message);
                }
            }
            finally
            {
                // Runs on every return path, including the early return for an empty message, when
                // the handle is still IntPtr.Zero.
                NamedPipeNative.CloseHandle(SessionPipeHandle);

                if (_log.IsDebugEnabled)
                    _log.Debug("end SendCommand");
            }
        }

        /// <summary>
        /// Milliseconds passed to WaitNamedPipe.
        /// </summary>
        public const int DEFAULT_TIMEOUT = 100;

        #region definition events
        public delegate void EventSendCommandCompleted(string command);
        public event EventSendCommandCompleted SendCommandCompleted;
        #endregion
        #region declaration

        /// <summary>
        /// The pipe this class writes to; ServiceCommandListener listens on a different name.
        /// </summary>
        private string _servicePipeName = @"\\.\pipe\ServicePipe";

        #endregion
    }
}
