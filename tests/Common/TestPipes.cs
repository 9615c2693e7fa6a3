using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using EvveNex.ClientCommand;
using EvveNex.Command;

namespace Tests
{
    /// <summary>
    /// The command channel's pipes of this test run (PIPE_DIR, one folder per process), and the
    /// add-in's end of it: a ClientCommandListener that collects the service's responses.
    /// </summary>
    public sealed class TestClient : IDisposable
    {
        public static readonly string PipeDir = Path.Combine(Path.GetTempPath(), "pipes-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        public readonly List<CommondStructure> Responses = new List<CommondStructure>();
        readonly ClientCommandListener listener = new ClientCommandListener();

        public static void UsePipeDir()
        {
            Directory.CreateDirectory(PipeDir);
            Environment.SetEnvironmentVariable("PIPE_DIR", PipeDir);
        }

        public TestClient()
        {
            UsePipeDir();
            listener.CommandReceived += c => { lock (Responses) { Responses.Add(c); Monitor.PulseAll(Responses); } };
            Listen(listener.StartListener, "ServicePipe");
        }

        /// <summary>Starts a listener on its thread and waits until it listens on the pipe.</summary>
        public static void Listen(ThreadStart startListener, string pipe)
        {
            string path = Path.Combine(PipeDir, "pipe." + pipe);
            File.Delete(path);
            new Thread(startListener) { IsBackground = true }.Start();
            SpinWait.SpinUntil(() => File.Exists(path), 5000);
        }

        public void Send(string code, params string[] paras) => new ClientCommandTransmitter().SendCommand(code, paras.Length == 0 ? null : paras);

        /// <summary>Takes the first response with this code, waiting for it.</summary>
        public CommondStructure Next(string code, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            lock (Responses)
                while (true)
                {
                    CommondStructure c = Responses.Find(x => x.Code == code);
                    if (c != null) { Responses.Remove(c); return c; }
                    if (DateTime.Now >= end || !Monitor.Wait(Responses, end - DateTime.Now)) throw new TimeoutException("no " + code);
                }
        }

        /// <summary>Takes every response with this code that has arrived.</summary>
        public List<CommondStructure> All(string code)
        {
            lock (Responses) { var l = Responses.FindAll(x => x.Code == code); Responses.RemoveAll(x => x.Code == code); return l; }
        }

        public void Dispose()
        {
            listener.TurnOffListener();
            new EvveNex.ServiceCommand.ServiceCommandTransmitter().SendCommand("RP10", null);
        }
    }
}
