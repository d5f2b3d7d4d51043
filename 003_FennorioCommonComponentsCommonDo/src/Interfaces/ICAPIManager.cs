namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;
    using System.ServiceModel;

    /// <summary>
    /// Defines methods to encrypt and decrypt strings.
    /// </summary>
    [ServiceContract]
    public interface ICAPIManager : IService, IDisposable
    {
        /// <summary>
        /// Decrypts an encrypted string.
        /// </summary>
        /// <param name="encrypted">The encrypted string.</param>
        /// <returns>The decrypted string.</returns>
        [OperationContract]
        string DecryptString(string encrypted);

        /// <summary>
        /// Encrypts a string.
        /// </summary>
        /// <param name="toEncrypt">The string to encrypt.</param>
        /// <returns>The encrypted string.</returns>
        [OperationContract]
        string EncryptString(string toEncrypt);
    }
}
