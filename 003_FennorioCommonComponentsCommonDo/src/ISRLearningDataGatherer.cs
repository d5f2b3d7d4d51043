/*
 * A WCF service contract with two one-way operations that send recognition learning data and
 * learning logs, each required to be encrypted and signed.
 */
namespace Fennorio.CommonComponents.CommonDomain
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using Fennorio.CommonComponents.CommonDomain.Interfaces;

    /// <summary>
    /// The interface that the SR Learning Service implements.
    /// </summary>
    [ServiceContract]
    public interface ISRLearningDataGatherer : IService, IDisposable
    {
        /// <summary>
        /// IsOneWay makes the caller get no reply or fault back, and the method must return void.
        /// </summary>
        [OperationContract(IsOneWay = true, ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        void SendLearningData(List<RecognitionLearningData> learningData);

        [OperationContract(IsOneWay = true, ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        void SendLearningLog(RecognitionLearningLog learningLog);
    }
}
