/*
 * Relays speech recognition learning data and logs to a remote web service. As a listening service
 * it accepts calls over net.tcp. Learning data batches are queued and sent one at a time by a
 * long-running task through a WSHttp proxy, while logs are sent at once on the caller's thread.
 * The remote address and DNS identity come from the constructor, or from a stored procedure in SQL
 * Server. After a communication failure the proxy is rebuilt from freshly read configuration and
 * the item is resent once.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Collections.Concurrent;

namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Names of the stored procedure and its result columns, plus the two nParm values whose cValue
    /// holds the service address and the DNS identity.
    /// </summary>
    internal class LearningGathererConfigConstants
    {
        internal const string spGetCSCVRLearningConfig = @"spGetCSCVRLearningConfig";
        internal const string Result = @"Result";
        internal const string nParm = @"nParm";
        internal const string cValue = @"cValue";

        internal const int nParmServiceAaddress = 69;
        internal const int nParmServiceDnsClaim = 70;
    }

    public class SRLearningDataGatherer : BaseListeningService<ISRLearningDataGatherer>, ISRLearningDataGatherer, IDisposable
    {
        /// <summary>
        /// This is the name of the connection string entry in the configuration file, not the
        /// connection string itself.
        /// </summary>
        private const string ConnectionString = "BusinessObjectSQLServerConnectionString";

        /// <summary>
        /// Client channel to the remote service. The processing task and SendLearningLog share it,
        /// and both replace it after communication failures.
        /// </summary>
        private ISRLearningDataGatherer proxy;

        /// <summary>
        /// Kept so that the proxy can be recreated with the same binding and credentials, at the
        /// original endpoint or at a new one.
        /// </summary>
        ChannelFactory<ISRLearningDataGatherer> channelFactory;
        /// <summary>
        /// Null until the constructor has finished building the proxy; SendLearningData queues
        /// batches only while it is set.
        /// </summary>
        Task processingTask;

        /// <summary>
        /// Batches wait here until the processing task takes them. CompleteAdding in Dispose lets
        /// the task's loop end once the queue is empty.
        /// </summary>
        BlockingCollection<List<RecognitionLearningData>> unprocessedLearningData = new BlockingCollection<List<RecognitionLearningData>>();

        /// <summary>
        /// The base constructor runs first and opens the net.tcp listener, so incoming calls can
        /// arrive even if the proxy setup below fails. Explicit arguments are used only when both
        /// are non-empty; otherwise both values are read from the database.
        /// </summary>
        public SRLearningDataGatherer(string serviceAddress = "", string serviceDnsClaim = "") : base(securityMode: SecurityMode.Transport)
        {
            try
            {
                if (string.IsNullOrEmpty(serviceAddress) || string.IsNullOrEmpty(serviceDnsClaim))
                {
                    GetLearningGathererConfig(out serviceAddress, out serviceDnsClaim);
                }
                if (string.IsNullOrEmpty(serviceAddress) || string.IsNullOrEmpty(serviceDnsClaim))
                {
                    Trace.TraceError("The remote IP address or DNS could not be found.");
                    // Returning here leaves proxy and processingTask null, so later
                    // SendLearningData and SendLearningLog calls do nothing.
                    return;
                }

                // Message security, user name credentials and the DNS identity of the endpoint
                // govern how client and service authenticate each other.
                WSHttpBinding serviceListeningBinding = new WSHttpBinding(SecurityMode.Message);
                // 10 * 1024 * 1024 = 10,485,760 bytes, used both as the largest message the
                // binding accepts and as its buffer pool size.
                int maxMessageSize = 10 * 1024 * 1024;
                serviceListeningBinding.MaxReceivedMessageSize = maxMessageSize;
                serviceListeningBinding.MaxBufferPoolSize = maxMessageSize;
                // Infinite receive and inactivity timeouts, together with a reliable session, keep
                // the session open through long gaps between sends.
                serviceListeningBinding.ReceiveTimeout = TimeSpan.MaxValue;
                serviceListeningBinding.ReliableSession.Enabled = true;
                serviceListeningBinding.ReliableSession.InactivityTimeout = TimeSpan.MaxValue;
                serviceListeningBinding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                // WCF checks that the service certificate matches this DNS identity before the
                // channel accepts it.
                EndpointAddress endpoint = new EndpointAddress(new Uri(serviceAddress), EndpointIdentity.CreateDnsIdentity(serviceDnsClaim));
                channelFactory = new ChannelFactory<ISRLearningDataGatherer>(serviceListeningBinding, endpoint);
                channelFactory.Credentials.UserName.UserName = "FennorioUser";
                channelFactory.Credentials.UserName.Password = "PLACEHOLDER_PASSWORD";
                // The service certificate is validated by chain trust; the user name credentials
                // are set on the factory, so every channel it creates carries them.
                channelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;

                proxy = channelFactory.CreateChannel();

                // LongRunning asks the scheduler for a dedicated thread, since the loop blocks
                // while it waits for batches.
                processingTask = Task.Factory.StartNew(ProcessingLoop, TaskCreationOptions.LongRunning);
            }
            catch (Exception ex)
            {
                Trace.TraceError("An error occurred while trying to create a proxy to the ISRLearningDataGatherer web service: " + ex.ToString());
            }
        }

        /// <summary>
        /// Takes batches in the order they were queued and blocks while the queue is empty. The
        /// loop ends after CompleteAdding, once the queue is drained. A batch taken while proxy is
        /// null is discarded. Exceptions are caught per batch, so one failure does not end the
        /// loop.
        /// </summary>
        private void ProcessingLoop()
        {
            foreach (var moreLearningData in unprocessedLearningData.GetConsumingEnumerable())
            {
                if (proxy == null)
                    continue;

                try
                {
                    Trace.TraceInformation("Attempting to transmit SR learning data.");
                    proxy.SendLearningData(moreLearningData);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("The SRLearningDataGathererProxy had trouble sending learning data: " + ex.ToString());

                    // reference: https://msdn.microsoft.com/en-us/library/ms731088.aspx
                    if (ex is CommunicationException || ex is CommunicationObjectAbortedException || ex is CommunicationObjectFaultedException || ex is ChannelTerminatedException ||
                        ex is TimeoutException || ex is ObjectDisposedException)
                    {
                        // For the listed channel-level exceptions, the channel is disposed before
                        // a new one is made, and a failing dispose is only logged. Other
                        // exceptions leave the batch dropped after logging.
                        try
                        {
                            proxy.Dispose();
                        }
                        catch (Exception ex2)
                        {
                            Trace.TraceError("The SRLearningDataGathererProxy had trouble disposing the proxy: " + ex2.ToString());
                        }
                        try
                        {
                            string newRemoteIPAddress = string.Empty;
                            string newServiceDnsClaim = string.Empty;
                            // The factory's current endpoint is read so that a change in the
                            // stored configuration can be detected. If the stored address or
                            // identity differs, a channel is made to the new endpoint. If they
                            // match, or the lookup yields nothing, a channel to the factory's own
                            // endpoint is made.
                            string previousServiceAddress = channelFactory.Endpoint.Address.Uri.AbsoluteUri.ToString();
                            string previousServiceDnsClaim = channelFactory.Endpoint.Address.Identity.IdentityClaim.Resource.ToString();
                            GetLearningGathererConfig(out newRemoteIPAddress, out newServiceDnsClaim);
                            if (!string.IsNullOrEmpty(newRemoteIPAddress) && !string.IsNullOrEmpty(newServiceDnsClaim))
                            {
                                if (newRemoteIPAddress != previousServiceAddress || newServiceDnsClaim != previousServiceDnsClaim)
                                {
                                    EndpointAddress endpoint = new EndpointAddress(new Uri(newRemoteIPAddress), EndpointIdentity.CreateDnsIdentity(newServiceDnsClaim));
                                    // The factory's own endpoint is not changed, so each later
                                    // rebuild compares against the original address again and
                                    // again creates a channel to the new one.
                                    proxy = channelFactory.CreateChannel(endpoint);
                                }
                                else
                                {
                                    proxy = channelFactory.CreateChannel();
                                }
                            }
                            else
                            {
                                proxy = channelFactory.CreateChannel();
                            }

                            // ProtocolException derives from CommunicationException, so it reaches
                            // this branch. When its text contains (413), the HTTP status for a
                            // request that is too large, the batch is dropped instead of resent.
                            if (ex is ProtocolException && ex.ToString().Contains("(413)"))
                            {
                                //there was a payload size problem, drop these packets
                            }
                            else
                            {
                                // The batch is resent once; if this send fails, the error is
                                // logged below and the batch is lost.
                                proxy.SendLearningData(moreLearningData);
                            }
                        }
                        catch (Exception ex2)
                        {
                            Trace.TraceError("The SRLearningDataGathererProxy had trouble recreating the proxy: " + ex2.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both outputs start empty, so missing configuration, an empty connection string or no
        /// matching rows leave them empty for callers to test. The connection string named by
        /// ConnectionString is read from the running executable's configuration, and the stored
        /// procedure's first result table is scanned. Database exceptions are not caught here and
        /// reach the caller's handler.
        /// </summary>
        private static void GetLearningGathererConfig(out string serviceAddress, out string serviceDnsClaim)
        {
            serviceAddress = string.Empty;
            serviceDnsClaim = string.Empty;

            Configuration configManager = System.Configuration.ConfigurationManager.OpenExeConfiguration(Process.GetCurrentProcess().MainModule.FileName);
            if (configManager != null)
            {
                // Decrypts the connection strings section in memory, so the connection string can
                // be read even when that section is protected.
                configManager.ConnectionStrings.SectionInformation.UnprotectSection();
                string connectionString = configManager.ConnectionStrings.ConnectionStrings[ConnectionString].ConnectionString;

                if (!string.IsNullOrEmpty(connectionString))
                {
                    using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                    {
                        using (SqlCommand sqlCmd = sqlConnection.CreateCommand())
                        {
                            sqlCmd.CommandText = LearningGathererConfigConstants.spGetCSCVRLearningConfig;
                            sqlCmd.CommandType = CommandType.StoredProcedure;

                            using (SqlDataAdapter da = new SqlDataAdapter(sqlCmd))
                            {
                                DataSet ds = new DataSet("Result");
                                // Fill errors are traced; because Continue is left false, the
                                // error is still thrown after it is logged.
                                da.FillError += (sender, e) =>
                                {
                                    Trace.TraceError(e.Errors.Message);
                                };
                                da.Fill(ds);
                                da.Dispose();

                                if (ds.Tables.Count > 0)
                                {
                                    DataTable dt = ds.Tables[0];
                                    foreach (DataRow r in dt.Rows)
                                    {
                                        // Each row is checked against both parameter numbers, so
                                        // the row order does not matter. If several rows share an
                                        // nParm, the last one wins.
                                        if (Convert.ToInt32(r[LearningGathererConfigConstants.nParm]) == LearningGathererConfigConstants.nParmServiceAaddress)
                                        {
                                            serviceAddress = (Convert.ToString(r[LearningGathererConfigConstants.cValue]));
                                        }
                                        if (Convert.ToInt32(r[LearningGathererConfigConstants.nParm]) == LearningGathererConfigConstants.nParmServiceDnsClaim)
                                        {
                                            serviceDnsClaim = (Convert.ToString(r[LearningGathererConfigConstants.cValue]));
                                        }
                                    }
                                }
                            }

                        }
                        sqlConnection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Queues the batch and returns at once; the processing task sends it later. If the
        /// constructor did not finish, the batch is dropped without a trace. After Dispose the task
        /// reference is null, so no Add reaches the completed queue, where it would throw.
        /// </summary>
        public void SendLearningData(List<RecognitionLearningData> learningData)
        {
            if (processingTask != null)
            {
                Trace.TraceInformation("Received SR learning data, queueing it for re-transmission.");
                unprocessedLearningData.Add(learningData);
            }

            return;
        }

        /// <summary>
        /// Sends at once on the caller's thread, using the same rebuild-and-retry-once path as the
        /// processing loop, and does nothing while proxy is null.
        /// </summary>
        public void SendLearningLog(RecognitionLearningLog learningLog)
        {
            if (proxy == null)
                return;

            try
            {
                Trace.TraceInformation("Attempting to transmit the SR learning log.");
                proxy.SendLearningLog(learningLog);
            }
            catch (Exception ex)
            {
                Trace.TraceError("The SRLearningDataGathererProxy had trouble sending the learning log: " + ex.ToString());

                // reference: https://msdn.microsoft.com/en-us/library/ms731088.aspx
                if (ex is CommunicationException || ex is CommunicationObjectAbortedException || ex is CommunicationObjectFaultedException || ex is ChannelTerminatedException ||
                    ex is TimeoutException || ex is ObjectDisposedException)
                {
                    try
                    {
                        // The old channel is disposed before the rebuild; a failing dispose is
                        // only logged.
                        proxy.Dispose();
                    }
                    catch (Exception ex2)
                    {
                        Trace.TraceError("The SRLearningDataGathererProxy had trouble disposing the proxy: " + ex2.ToString());
                    }
                    try
                    {
                        string newRemoteIPAddress = string.Empty;
                        string newServiceDnsClaim = string.Empty;
                        string previousServiceAddress = channelFactory.Endpoint.Address.Uri.AbsoluteUri.ToString();
                        string previousServiceDnsClaim = channelFactory.Endpoint.Address.Identity.IdentityClaim.Resource.ToString();
                        GetLearningGathererConfig(out newRemoteIPAddress, out newServiceDnsClaim);
                        if (!string.IsNullOrEmpty(newRemoteIPAddress) && !string.IsNullOrEmpty(newServiceDnsClaim))
                        {
                            if (newRemoteIPAddress != previousServiceAddress || newServiceDnsClaim != previousServiceDnsClaim)
                            {
                                EndpointAddress endpoint = new EndpointAddress(new Uri(newRemoteIPAddress), EndpointIdentity.CreateDnsIdentity(newServiceDnsClaim));
                                proxy = channelFactory.CreateChannel(endpoint);
                            }
                            else
                            {
                                proxy = channelFactory.CreateChannel();
                            }
                        }
                        else
                        {
                            proxy = channelFactory.CreateChannel();
                        }

                        // As in the loop, a 413 response drops the log instead of resending it.
                        if (ex is ProtocolException && ex.ToString().Contains("(413)"))
                        {
                            //there was a payload size problem, drop these packets
                        }
                        else
                        {
                            proxy.SendLearningLog(learningLog);
                        }
                    }
                    catch (Exception ex2)
                    {
                        Trace.TraceError("The SRLearningDataGathererProxy had trouble recreating the proxy: " + ex2.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// CompleteAdding lets the loop send what is still queued and then end. Waiting at most
        /// 2000 ms bounds shutdown time, so the task may still be running when Wait returns. The
        /// base class then closes the listening host.
        /// </summary>
        public override void Dispose(bool disposing)
        {
            if (disposing)
            {
                unprocessedLearningData.CompleteAdding();
                processingTask?.Wait(2000);
                processingTask = null;
            }

            base.Dispose(disposing);
        }
    }
}
