/*
 * Runs the converter Agent in-process and talks to it only through files. RunAgent starts the
 * agent and hands it to a lambda, which writes request or cancellation files with Factory.
 * WaitForResponse then polls for the matching response file, and the agent is stopped even when an
 * assertion fails. Inputs come from a three-second MPEG-2 test pattern that ffmpeg makes once and
 * later tests reuse. The cancel test feeds the agent an HTTP stream that never ends, so the
 * conversion only stops when it is cancelled.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using mireTec.Converter.Agent;
using mireTec.Shared;
using mireTec.Shared.Conversion;
using mireTec.Shared.Conversion.Messages;
using Xunit;

namespace mireTec.Tests
{
    /// <summary>
    /// Requests answered by the converter agent, which runs the stand-in converter (ffmpeg).
    /// </summary>
    [Collection("Conversion folder")]
    public class ConverterAgentTests
    {
        /// <summary>
        /// Holds the generated input and every output; it is never cleared, so testsrc.mpg is made
        /// once and kept for later runs.
        /// </summary>
        private static readonly string Folder = Path.Combine(Utility.SystemStoragePath, "ConverterAgent");

        [Fact]
        public void WtvRequestIsConvertedAndAnswered()
        {
            string input = MakeMpeg2File();
            // A path beyond ASCII reaches the converter as written.
            string output = Path.Combine(Folder, "Café " + Guid.NewGuid() + ".wtv");
            Guid id = Guid.NewGuid();
            // Created before the request is written so the test can read the conversion's progress
            // afterwards.
            ConversionActivity activity = ConversionActivity.CreateReader(id.ToString(), 4096, true);

            ConversionResponseResponse response = RunAgent(agent =>
            {
                Factory.WriteConversionRequestFile(id, MessageConstants.ConversionRequestType.Wtv, input, output, new FileInfo(input).Length, "Test pattern");
                return WaitForResponse(id);
            });

            Assert.True(response.successful, response.errorMessage);
            Assert.True(new FileInfo(output).Length > 0);
            // After success the activity must report no download in progress and 100 percent, with
            // DownloadCurrent equal to the size of the written output file.
            Assert.True(activity.Refresh());
            Assert.False(activity.IsDownloading);
            Assert.Equal(100, activity.PercentComplete);
            Assert.Equal(new FileInfo(output).Length, activity.DownloadCurrent);
        }

        [Fact]
        public void RequestsPutInTogetherAreEachAnswered()
        {
            // Four good requests and one with a missing input, taken up by the file server
            // threads at the same time.
            string input = MakeMpeg2File();
            // Gives two .wtv and two .dvr-ms outputs, each with a new file name.
            string[] outputs = new[] { ".wtv", ".wtv", ".dvr-ms", ".dvr-ms" }.Select(extension => Path.Combine(Folder, Guid.NewGuid() + extension)).ToArray();
            Guid[] ids = outputs.Select(output => Guid.NewGuid()).ToArray();
            Guid missingId = Guid.NewGuid();

            ConversionResponseResponse missing = RunAgent(agent =>
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    // The request type follows the extension, so ".dvr-ms" gives Dvrms.
                    MessageConstants.ConversionRequestType type = outputs[i].EndsWith(".wtv") ? MessageConstants.ConversionRequestType.Wtv : MessageConstants.ConversionRequestType.Dvrms;
                    Factory.WriteConversionRequestFile(ids[i], type, input, outputs[i], new FileInfo(input).Length);
                }

                // Written last and with length 0; its input file does not exist.
                Factory.WriteConversionRequestFile(missingId, MessageConstants.ConversionRequestType.Dvrms, Path.Combine(Folder, "missing.mpg"), Path.Combine(Folder, missingId + ".dvr-ms"), 0);
                // Waits for the responses in id order; each wait only looks for its own file, so
                // the order the agent finishes in does not matter.
                for (int i = 0; i < ids.Length; i++)
                {
                    ConversionResponseResponse response = WaitForResponse(ids[i]);
                    Assert.True(response.successful, response.errorMessage);
                    Assert.True(new FileInfo(outputs[i]).Length > 0);
                }

                return WaitForResponse(missingId);
            });

            Assert.False(missing.successful);
            // The failed request must carry the system message for Windows error 2 (file not
            // found).
            Assert.Equal(new Win32Exception(2).Message, missing.errorMessage);
        }

        [Fact]
        public void CancelStopsARunningConversion()
        {
            // The input is served over HTTP and never ends, so the conversion runs until cancelled.
            using (HttpListener server = new HttpListener())
            {
                int port = FreePort();
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                byte[] start = File.ReadAllBytes(MakeMpeg2File());
                // Answers only the first request, sending half of the file in chunked mode without
                // closing the response, so the reader never sees the stream end.
                server.BeginGetContext(result =>
                {
                    try
                    {
                        HttpListenerResponse httpResponse = server.EndGetContext(result).Response;
                        httpResponse.SendChunked = true;
                        httpResponse.OutputStream.Write(start, 0, start.Length / 2);
                        httpResponse.OutputStream.Flush();
                    }
                    catch (Exception)
                    {
                        // The listener was closed.
                    }
                }, null);

                string output = Path.Combine(Folder, Guid.NewGuid() + ".wtv");
                Guid id = Guid.NewGuid();
                Guid cancelId = Guid.NewGuid();
                ConversionActivity activity = ConversionActivity.CreateReader(id.ToString(), 4096, true);

                RunAgent(agent =>
                {
                    Factory.WriteConversionRequestFile(id, MessageConstants.ConversionRequestType.Wtv, "http://127.0.0.1:" + port + "/never-ending.mpg", output, 0);
                    Stopwatch clock = Stopwatch.StartNew();
                    // Polls every 100 ms for up to 30 s until the activity first refreshes; the
                    // next line then needs a download in progress.
                    while (!activity.Refresh() && clock.Elapsed < TimeSpan.FromSeconds(30))
                    {
                        Thread.Sleep(100);
                    }

                    Assert.True(activity.IsDownloading);

                    // A cancellation names the output path, not the request id; it gets a response
                    // of its own under cancelId.
                    Factory.WriteConversionCancellationFile(cancelId, output);
                    ConversionResponseResponse cancelled = WaitForResponse(cancelId);
                    Assert.True(cancelled.successful);
                    Assert.Equal("Conversion has been cancelled.", cancelled.message);

                    // After the cancel, the original request must still be answered, and
                    // unsuccessfully, with the activity no longer downloading.
                    ConversionResponseResponse conversion = WaitForResponse(id);
                    Assert.False(conversion.successful);
                    Assert.True(activity.Refresh());
                    Assert.False(activity.IsDownloading);
                    return conversion;
                });
            }
        }

        /// <summary>
        /// Stop runs in finally so the agent also stops when the lambda's assertions throw; the
        /// lambda's result is returned unchanged.
        /// </summary>
        private static ConversionResponseResponse RunAgent(Func<Agent, ConversionResponseResponse> run)
        {
            Agent agent = new Agent();
            agent.Start();
            try
            {
                return run(agent);
            }
            finally
            {
                agent.Stop();
            }
        }

        /// <summary>
        /// Checks every 200 ms and fails after 60 s, naming the id; the extra 200 ms after the file
        /// appears gives the agent time to finish writing before it is read.
        /// </summary>
        private static ConversionResponseResponse WaitForResponse(Guid id)
        {
            string path = Factory.GetResponseFilePath(id.ToString());
            Stopwatch clock = Stopwatch.StartNew();
            while (!File.Exists(path))
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(60), "no response for " + id);
                Thread.Sleep(200);
            }

            Thread.Sleep(200);
            return Factory.ReadResponseMessage(path);
        }

        /// <summary>
        /// Runs ffmpeg only when the file is missing; it encodes a 3 s, 160x120 lavfi test pattern
        /// as mpeg2video in an MPEG-TS container, and -y lets it overwrite.
        /// </summary>
        private static string MakeMpeg2File()
        {
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, "testsrc.mpg");
            if (!File.Exists(path))
            {
                using (Process ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-nostdin -y -loglevel error -f lavfi -i testsrc=duration=3:size=160x120 -c:v mpeg2video -f mpegts \"" + path + "\"") { UseShellExecute = false }))
                {
                    ffmpeg.WaitForExit();
                }
            }

            return path;
        }

        /// <summary>
        /// Binding to port 0 makes the system pick a free loopback port, which is read and released
        /// for HttpListener to use.
        /// </summary>
        private static int FreePort()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
