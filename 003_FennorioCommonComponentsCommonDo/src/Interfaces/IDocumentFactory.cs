namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System.Collections.Generic;
    using System.ServiceModel;

    /// <summary>
    /// Defines methods and events use to acquire a document from a DepotDocRx server.
    /// </summary>
    [ServiceContract]
    public interface IDocumentFactory
    {
        /// <summary>
        /// Request a Document (word or .rtf file) be created (completed) on (by) DepotDocRx
        /// </summary>
        /// <param name="key">The key of the document to be created</param>
        /// <param name="complete">True if the document should be marked with STAT_COMPLETED</param>
        [OperationContract]
        void CreateDocument(int key, bool complete);

        /// <summary>
        /// Keys on this contract are ints. IDataProvider passes string job keys, so callers convert
        /// them.
        /// </summary>
        [OperationContract]
        byte[] GetDocument(int key);

        /// <summary>
        /// Returns the Word version of the document, as opposed to GetDocument.
        /// </summary>
        [OperationContract]
        byte[] GetWordDocument(int key);

        /// <summary>
        /// Returns one byte array per page. firstPageOnly limits the list to a single entry, and
        /// resolution sets the image detail.
        /// </summary>
        [OperationContract]
        List<byte[]> GetDocumentAsImages(int key, float resolution, bool firstPageOnly);

        /// <summary>
        /// format selects the encoding of the returned audio.
        /// </summary>
        [OperationContract]
        byte[] GetAudioFile(string sourceFile, AudioFormat format);

        /// <summary>
        /// One-way in outcome: no result is returned. SignDocument2 reports success.
        /// </summary>
        [OperationContract]
        void SignDocument(int key, int userKey);

        /// <summary>
        /// Same as SignDocument but returns whether the signature was applied.
        /// </summary>
        [OperationContract]
        bool SignDocument2(int key, int userKey);

        /// <summary>
        /// Creates the default sections for the document.
        /// </summary>
        [OperationContract]
        void CreateDocumentSections( int key );

        /// <summary>
        /// Updates the sections of an existing document.
        /// </summary>
        [OperationContract]
        void UpdateDocumentSections( int key );

        /// <summary>
        /// Starts a server-side edit of the document.
        /// </summary>
        [OperationContract]
        void EditDocument( int key );

        /// <summary>
        /// Returns the duration of the created wave file.
        /// </summary>
        [OperationContract]
        double CreateCSCWaveFile(string sourceFile, string destinationFile, Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, string authorID, string authorName);

        /// <summary>
        /// SMWaveFiles changes how the section waves are merged.
        /// </summary>
        [OperationContract]
        string MergeExportedWaveFiles( List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag> sections, bool SMWaveFiles );

        /// <summary>
        /// Both keys are ints on this contract.
        /// </summary>
        [OperationContract]
        void ResetCosignatureBlocks( int key, int authorKey );

        /// <summary>
        /// The streams are merged in list order. The result is the duration of the file.
        /// </summary>
        [OperationContract]
        double ExportServerStreamsToCSCWaveFile( List<string> streamIdentifiers, string destinationFile, Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job, string authorID, string authorName );

        /// <summary>
        /// Returns HTML bytes keyed by string, one entry per section.
        /// </summary>
        [OperationContract]
        Dictionary<string, byte[]> GetDocumentSectionsAsHTML( int key );

        /// <summary>
        /// Writes section HTML back into the document. It pairs with GetDocumentSectionsAsHTML.
        /// </summary>
        [OperationContract]
        void UpdateDocumentSectionsFromHTML( int key, List<Fennorio.CommonComponents.CommonDomain.BusinessObjects.SectionBag> sections );

        /// <summary>
        /// Gets a job's document as a byte array containing a pdf file
        /// </summary>
        /// <param name="job">The job bag to retrieve the pdf file from</param>
        /// <returns>a byte array containing a pdf file</returns>
        [OperationContract]
        byte[] GetJobPdf(Fennorio.CommonComponents.CommonDomain.BusinessObjects.JobBag job);
    }
}
