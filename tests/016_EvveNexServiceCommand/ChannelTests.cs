/*
 * Exercises the command channel in both directions, with a TestClient acting as the far end. First
 * a ServiceCommandTransmitter sends three responses, which must arrive in order with their
 * parameters intact and typed. Then a ServiceCommandListener receives a request carrying two
 * string parameters. After TurnOffListener, a further request must not be delivered.
 */
using System.Collections.Concurrent;
using EvveNex.Command;
using EvveNex.ServiceCommand;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Membership of the "Mailbox" collection keeps xUnit from running this class in parallel with
    /// the other classes in that collection.
    /// </summary>
    [Collection("Mailbox")]
    public class ChannelTests
    {
        [Fact]
        public void ResponsesAndRequestsArriveWholeAndInOrder()
        {
            using (var client = new TestClient())
            {
                // A response longer than the listener's 1024-byte read chunk arrives whole.
                string subject = new string('s', 3000) + "终";
                var transmitter = new ServiceCommandTransmitter();
                transmitter.SendCommand("RP03", subject);
                transmitter.SendCommand("RP01", 7);
                transmitter.SendCommand("RP06", new[] { "SimpleAnalyze", "2", "9", "4.5" });
                // The 3000 's' characters plus one non-ASCII character must round-trip unchanged.
                Assert.Equal(subject, client.Next("RP03").CommondParas);
                Assert.Equal(7, client.Next("RP01").CommondParas);
                // The strings "2", "9" and "4.5" come back as int 2, int 9 and double 4.5, so the
                // parameters arrive converted to numbers.
                Assert.Equal(new object[] { "SimpleAnalyze", 2, 9, 4.5 }, client.Next("RP06").CommondParas);

                // The service's end: a request with its two parameters.
                var requests = new BlockingCollection<CommondStructure>();
                var listener = new ServiceCommandListener();
                listener.CommandReceived += c => requests.Add(c);
                TestClient.Listen(listener.StartListener, "AddInPipe");
                client.Send("RQ05", "entry", "store");
                CommondStructure rq;
                // Waits up to 10 seconds for the request to be delivered.
                Assert.True(requests.TryTake(out rq, 10000));
                Assert.Equal("RQ05", rq.Code);
                Assert.Equal(new[] { "entry", "store" }, rq.CommondParas);
                listener.TurnOffListener();
                // RQ09 is sent only after the listener is turned off, so the 2-second wait that
                // follows must end with nothing taken.
                client.Send("RQ09");
                // A turned-off listener takes no more requests.
                Assert.False(requests.TryTake(out rq, 2000));
            }
        }
    }
}
