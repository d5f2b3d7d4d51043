/*
 * Tests the shared service plumbing: locator and proxy construction against a local socket, the
 * trace listener that writes daily log files and the event log, the clipboard saver, and the
 * help-address lookup. In the network tests a TcpListener on loopback takes the place of the
 * remote end and records what the client sends, so no traffic leaves the machine. Tests that
 * change process-wide state undo it afterwards, mostly in finally blocks. That state includes the
 * registry key, the trace listeners, the default web proxy and an environment variable. Clipboard
 * work runs on a separate single-threaded-apartment thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Fennorio.CommonComponents.CommonDomain;
using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using Fennorio.CommonComponents.CommonDomain.Types;
using Microsoft.Win32;
using Xunit;

namespace Fennorio.CommonComponents.Tests
{
    /// <summary>
    /// A one-operation contract for the proxy to build channels for. Its name ends up as the path
    /// of the endpoint address checked below.
    /// </summary>
    [ServiceContract]
    public interface IEchoService : IService
    {
        [OperationContract]
        string Echo(string text);
    }

    /// <summary>Part 003's services and hosts (jobs D7, D21, D23, D24; D20 cannot run on Mono).</summary>
    public class ServicesHostsTests
    {
        /// <summary>The product's configuration: the server is this machine.</summary>
        private class ConfigManager : BaseConfigManager
        {
            /// <summary>
            /// A public, writable field so a test can blank the server address and restore it
            /// around a proxy reset.
            /// </summary>
            public string Address = "127.0.0.1";
            public override string ServerAddress => Address;
        }

        private class EchoProxy : BaseServiceProxy<IEchoService>
        {
            /// <summary>
            /// These wrappers expose the base class's channel and reset to the tests.
            /// </summary>
            public IEchoService Channel => Proxy;
            public void Reset() => ResetProxy();
        }

        /// <summary>Accepts one connection on this machine and returns the bytes it first receives.</summary>
        private static Task<byte[]> ReceiveOnce(TcpListener listener)
        {
            // The accept runs on a worker thread, so the test can create and call the proxy while
            // the accept is pending.
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    byte[] buffer = new byte[4096];
                    // A single Read takes whatever arrived first, up to 4096 bytes. The tests only
                    // search these bytes for the endpoint address.
                    int read = client.GetStream().Read(buffer, 0, buffer.Length);
                    return buffer.Take(read).ToArray();
                }
            });
        }

        [Fact]
        public void D21_ProxyReachesTheConfiguredServer()
        {
            ConfigManager config = new ConfigManager();
            ServiceLocator.Register(config);
            Assert.Same(config, ServiceLocator.Get<IConfigManager>());
            // Both ports default to 8004, which is why the listener binds that port.
            Assert.Equal(new[] { "8004", "8004" }, new[] { config.RemotePort, config.ListeningPort });
            Assert.Equal(SecurityMode.Transport, NetworkHelper.CreateTcpBinding(SecurityMode.Transport).Security.Mode);

            // A BaseListeningService is not started here: Mono 6.8 on this machine crashes in
            // ServiceHost for any service whose contract derives IService. A plain socket on
            // this machine stands in for the service and reads what the proxy sends.
            TcpListener server = new TcpListener(IPAddress.Loopback, 8004);
            // Started before the proxy exists, so its connection has somewhere to go.
            server.Start();
            try
            {
                Task<byte[]> received = ReceiveOnce(server);
                using (EchoProxy proxy = new EchoProxy())
                {
                    // The socket never answers in the channel's framing, so the call fails with a
                    // communication error. The test only needs the bytes to have arrived.
                    Assert.ThrowsAny<CommunicationException>(() => proxy.Channel.Echo("hello"));
                }
                // The ten-second bound turns a connection that never comes into a failure instead
                // of a hang.
                Assert.True(received.Wait(TimeSpan.FromSeconds(10)));
                // The captured bytes carry the target address: the configured server, the default
                // port, and the contract name as path.
                Assert.Contains("net.tcp://127.0.0.1:8004/IEchoService", Encoding.ASCII.GetString(received.Result));
            }
            finally
            {
                // Stopped in finally so port 8004 is free for the next test that binds it.
                server.Stop();
            }
        }

        [Fact]
        public void ProxyIsRebuiltOnceTheAddressComesBack()
        {
            ConfigManager config = new ConfigManager();
            ServiceLocator.Register(config);
            // Mono's net.tcp channel connects as it is created, so a socket on this machine takes
            // the connections.
            TcpListener server = new TcpListener(IPAddress.Loopback, 8004);
            server.Start();
            // The using wraps the whole try, so the listener is stopped first and the proxy is
            // disposed after that.
            using (EchoProxy proxy = new EchoProxy())
            try
            {
                IEchoService first = proxy.Channel;
                Assert.NotNull(first);

                // The reset happens while the address is null, and then the address is restored.
                // The next Channel access must build a fresh channel rather than return the first
                // one.
                config.Address = null;
                proxy.Reset();
                config.Address = "127.0.0.1";

                IEchoService second = proxy.Channel;
                Assert.NotSame(first, second);
                // The rebuilt channel is still in Created state, not yet opened.
                Assert.Equal(CommunicationState.Created, ((ICommunicationObject)second).State);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void D7_DailyLogFileFromTheRegistrySettings()
        {
            // A unique temp folder per run keeps older log files out of the single-file check
            // below.
            string logPath = Path.Combine(Path.GetTempPath(), "logs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(logPath);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Fennorio"))
            {
                // The listener takes its folder and level from this key. Level "0" keeps errors
                // and drops informational entries, as the checks after finally show.
                key.SetValue("LogPath", logPath);
                key.SetValue("LogLevel", "0");
            }
            LogTraceListener listener = new LogTraceListener(true);
            Trace.Listeners.Add(listener);
            try
            {
                Trace.TraceInformation("routine detail");
                Trace.TraceError("disk full");
                listener.Flush();
                // A LogLevel that is not a number sets no filter, as a missing one does.
                Registry.LocalMachine.CreateSubKey(@"Software\Fennorio").SetValue("LogLevel", "verbose");
                // This listener reads the non-numeric level and is closed at once, because only
                // its filter state is checked.
                LogTraceListener verbose = new LogTraceListener(false, "verbose");
                verbose.Close();
                Assert.False(verbose.FilterLevelSet);
                Assert.Null(verbose.Filter);
            }
            finally
            {
                // The listener is detached from Trace before it is closed, so no later trace call
                // reaches a closed writer. The key is deleted so that later listeners fall back to
                // the default folder.
                Trace.Listeners.Remove(listener);
                listener.Close();
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Fennorio");
            }

            Assert.True(listener.FilterLevelSet);
            // Single also proves that exactly one file was written, named after the process and
            // today's date as yyyyMMdd.
            string file = Directory.GetFiles(logPath, "*.log", SearchOption.AllDirectories).Single();
            Assert.Equal(Process.GetCurrentProcess().ProcessName + "-" + DateTime.Today.ToString("yyyyMMdd") + ".log", Path.GetFileName(file));
            string log = File.ReadAllText(file);
            Assert.Contains("disk full", log);
            Assert.DoesNotContain("routine detail", log);

            // Mono keeps the Windows event log in files when told where.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(logPath, "eventlog"));
            // The source must exist before entries can be written under Application.
            EventLog.CreateEventSource("setup", "Application");
            LoggingHelper.AddEventLogListener();
            // Single requires AddEventLogListener to have added exactly one event-log listener.
            EventLogTraceListener eventLogListener = Trace.Listeners.OfType<EventLogTraceListener>().Single();
            Trace.TraceError("disk full");
            // The listener is removed before the check, so later traces in the run do not reach
            // this log.
            Trace.Listeners.Remove(eventLogListener);
            Assert.Contains(new EventLog("Application").Entries.Cast<EventLogEntry>(), e => e.EntryType == EventLogEntryType.Error && e.Message == "disk full");
            // Cleared so later event-log use goes back to the default store.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            // Without the registry key every listener gets the same fallback folder.
            Assert.Equal(new LogTraceListener().CurrentLogFilePath, new LogTraceListener().CurrentLogFilePath);
            // Removes the log files and the event-log store kept under the temp folder.
            Directory.Delete(logPath, true);
        }

        [Fact]
        public void LogLevelFiltersKeepOnlyTheirLevels()
        {
            TraceEventCache cache = new TraceEventCache();
            LogTraceListener listener = new LogTraceListener(false, "critical");
            // Replaces whatever filter the constructor set, so only Critical passes: the crash
            // line is kept and the error line is dropped.
            listener.Filter = new EventTypeFilter(SourceLevels.Critical);
            listener.TraceEvent(cache, "test", TraceEventType.Error, 0, "an error");
            listener.TraceEvent(cache, "test", TraceEventType.Critical, 0, "a crash");
            // Closed before reading, so everything written is in the file.
            listener.Close();

            string log = File.ReadAllText(listener.CurrentLogFilePath);
            // Deleted right after reading, since this file sits in no folder the test created.
            File.Delete(listener.CurrentLogFilePath);
            Assert.Contains("a crash", log);
            Assert.DoesNotContain("an error", log);
        }

        /// <summary>
        /// Runs the action on a new STA thread, which Windows Forms clipboard calls require, and
        /// waits for it. An exception on that thread would otherwise be lost, so it is captured and
        /// rethrown here with the original as inner exception.
        /// </summary>
        private static void OnStaThread(Action action)
        {
            Exception failure = null;
            Thread thread = new Thread(() => { try { action(); } catch (Exception e) { failure = e; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception("On the STA thread", failure);
        }

        [Fact]
        public void D23_ClipboardIsRestored()
        {
            OnStaThread(() =>
            {
                Clipboard.SetText("the user's text");
                // The manager's lifetime brackets the scratch use: disposing it puts back the text
                // that was on the clipboard when it was created.
                using (new ClipboardManager())
                {
                    Clipboard.SetText("scratch");
                }
                Assert.Equal("the user's text", Clipboard.GetText());
                // The image branch is not tried: Mono's clipboard reports an image but hands
                // back none, so there is nothing to save.
            });
        }

        [Fact]
        public void D24_HelpAddressFallsBackToLatest()
        {
            // The expected page is the product name lower-cased with the space and hyphen dropped,
            // then the current two-letter language, then Default.htm.
            string page = "/myproductx/" + System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName + "/Default.htm";
            IWebProxy defaultProxy = WebRequest.DefaultWebProxy;
            // The documentation site is reached through a proxy on this machine, which answers
            // in its place; no request leaves the machine.
            TcpListener site = new TcpListener(IPAddress.Loopback, 0);
            site.Start();
            // Because every request goes through the listener, the request line carries the full
            // absolute URL that the pattern below matches.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)site.LocalEndpoint).Port);
            try
            {
                // The first pass answers 404, so the helper must fall back to the latest folder.
                // The second answers 200, so the versioned address is returned.
                foreach (string status in new[] { "404 Not Found", "200 OK" })
                {
                    Task<string> request = Task.Run(() =>
                    {
                        using (TcpClient client = site.AcceptTcpClient())
                        {
                            NetworkStream stream = client.GetStream();
                            string head = new StreamReader(stream).ReadLine();
                            // The reply has no body and closes the connection, so the client does
                            // not wait for more.
                            byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                            stream.Write(reply, 0, reply.Length);
                            return head;
                        }
                    });
                    string url = DocumentationHelper.GetProductHelpURL("My Product-X");

                    // The versioned page is asked for with HEAD; its major.minor version is the product's.
                    System.Text.RegularExpressions.Match versioned = System.Text.RegularExpressions.Regex.Match(request.Result, @"^HEAD http://docs\.vendor\.example/products/(\d+\.\d+)" + page + " HTTP/1.1$");
                    Assert.True(versioned.Success, request.Result);
                    Assert.Equal("http://docs.vendor.example/products/" + (status == "200 OK" ? versioned.Groups[1].Value : "latest") + page, url);
                }
            }
            finally
            {
                // The default proxy is process-wide, so it is put back whether or not the asserts
                // passed.
                WebRequest.DefaultWebProxy = defaultProxy;
                site.Stop();
            }
        }
    }
}
