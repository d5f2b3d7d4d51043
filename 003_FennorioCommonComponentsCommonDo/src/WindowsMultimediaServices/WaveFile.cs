namespace Fennorio.CommonComponents.CommonDomain.WindowsMultimediaServices
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using Fennorio.CommonComponents.CommonDomain;

    /// <summary>
    /// Provides file reading and writing methods for the inner workings of a WAV file.
    /// </summary>
    /// <remarks>Most functionality provided by this class is written to be robust against potentially large audio data loads.  Although some functions copy whole audio files to the output, these copies only involve a small portion of memory.</remarks>
    public sealed class WaveFile
    {
        /// <summary>
        /// Implements a method that extracts wave format information from the given stream.
        /// </summary>
        /// <param name="stream">The input stream.</param>
        /// <returns>A <see cref="WAVEFORMATEX"/> object that holds the given file's format information.</returns>
        /// <remarks>The input stream is never closed.</remarks>
        public static WAVEFORMATEX ExtractWaveFormat(Stream stream)
        {
            WAVEFORMATEX wfex = null;

            long positionBackup = stream.Position;

            try
            {
                // Attempt to locate 'fmt ' chunk.
                int chunkSize = LocateChunk(stream, KnownChunk.FMT);
                if (chunkSize != -1)
                {
                    // 'fmt ' chunk was found. Extract format.
                    BinaryReader r = new BinaryReader(stream);
                    // The read is capped at 18 bytes so that a longer fmt chunk never overruns the
                    // structure, and a shorter one is zero-filled: a 16-byte PCM chunk gives
                    // cbSize 0, as in the file-based version.
                    byte[] format = r.ReadBytes(Math.Min(chunkSize, WAVEFORMATEX.Size));
                    Array.Resize(ref format, WAVEFORMATEX.Size);
                    wfex = WAVEFORMATEX.FromByteArray(format);
                    // Read optional bytes.
                    if (wfex.cbSize > 0 && wfex.cbSize < short.MaxValue)
                    {
                        r.ReadBytes(wfex.cbSize);
                    }
                }

                // Restores the caller's position so that the reads above do not move the stream on
                // return.
                stream.Position = positionBackup;
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.Message);

                wfex = null;
            }

            return wfex;
        }

        /// <summary>
        /// Implements a method that extracts wave format information from the given stream.
        /// </summary>
        /// <param name="fileName">The input file name.</param>
        /// <returns>A <see cref="WAVEFORMATEX"/> object that holds the given file's format information.</returns>
        public static WAVEFORMATEX ExtractWaveFormat(string fileName)
        {
            WAVEFORMATEX wfex = null;

            MMIO.MMCKINFO waveFormatChunk = new MMIO.MMCKINFO();
            MMIO.MMCKINFO parentChunk = new MMIO.MMCKINFO();
            MMIO.MMIOINFO mmioInfo = new MMIO.MMIOINFO();

            // Attempt to open the input file in buffered read mode.
            IntPtr mmioFile = MMIO.Open(fileName, ref mmioInfo, MMIO.MMIOFlags.ALLOCBUF);

            if (mmioFile != IntPtr.Zero)
            {
                // File was opened succesfully. Attempt to descend to RIFF chunk.
                if (MMIO.Descend(mmioFile, ref parentChunk, MMIO.RiffChunkFlags.FINDRIFF) == MMIO.MMIOError.Success)
                {
                    // RIFF chunk was found. Attempt to descend to 'fmt ' chunk.
                    waveFormatChunk.ckid = new MMIO.FourCC(KnownChunk.FMT);
                    if (MMIO.Descend(mmioFile, ref waveFormatChunk, ref parentChunk, MMIO.RiffChunkFlags.FINDCHUNK) == MMIO.MMIOError.Success)
                    {
                        // 'fmt ' chunk was found. Read wave format.
                        int WaveFormatSize = Marshal.SizeOf(typeof(WAVEFORMATEX));
                        IntPtr waveFormatBuffer = Marshal.AllocCoTaskMem(WaveFormatSize);

                        // The buffer is zero-filled so that fields past a short fmt chunk read as
                        // zero. For example, a 16-byte PCM chunk leaves cbSize at 0.
                        for (int i = 0; i < WaveFormatSize; ++i)
                        {
                            Marshal.WriteByte(waveFormatBuffer, i, 0);
                        }

                        try
                        {
                            // At most the structure size is read, even when the chunk declares
                            // more.
                            MMIO.Read(mmioFile, waveFormatBuffer, Math.Min(WaveFormatSize, waveFormatChunk.ckSize));
                            wfex = Marshal.PtrToStructure(waveFormatBuffer, typeof(WAVEFORMATEX)) as WAVEFORMATEX;
                        }
                        finally
                        {
                            Marshal.FreeCoTaskMem(waveFormatBuffer);
                        }
                    }
                }

                // Close file.
                MMIO.Close(mmioFile, MMIO.CloseFlags.None);
            }
            else
            {
                // A null file name appears as "<null>" in the message.
                throw new IOException(string.Format(KnownConstant.ErrorFileOpening, fileName ?? "<null>"));
            }

            return wfex;
        }

        /// <summary>
        /// Extracts additional format information from the given file.
        /// </summary>
        /// <param name="fileName">The input file name.</param>
        /// <param name="wfex">The value of <see cref="WAVEFORMATEX"/> as read from the given input file.</param>
        /// <returns>A <see cref="System.Byte"/> array containing additional format information as stored in the given file.</returns>
        public static byte[] ExtractFormatExtraInformation(string fileName, WAVEFORMATEX wfex)
        {
            short infoSize = wfex.cbSize;

            // Returns null when there are no extra bytes, which matches the null that
            // GenerateWithFennorioHeader accepts when cbSize is 0.
            if (infoSize <= 0)
            {
                return null;
            }

            byte[] info = new byte[infoSize];

            MMIO.MMCKINFO waveFormatChunk = new MMIO.MMCKINFO();
            MMIO.MMCKINFO parentChunk = new MMIO.MMCKINFO();
            MMIO.MMIOINFO mmioInfo = new MMIO.MMIOINFO();

            // Attempt to open the input file in buffered read mode.
            IntPtr mmioFile = MMIO.Open(fileName, ref mmioInfo, MMIO.MMIOFlags.ALLOCBUF);

            if (mmioFile != IntPtr.Zero)
            {
                // File was opened succesfully. Attempt to descend to RIFF chunk.
                if (MMIO.Descend(mmioFile, ref parentChunk, MMIO.RiffChunkFlags.FINDRIFF) == MMIO.MMIOError.Success)
                {
                    // RIFF chunk was found. Attempt to descend to 'fmt ' chunk.
                    waveFormatChunk.ckid = new MMIO.FourCC(KnownChunk.FMT);
                    if (MMIO.Descend(mmioFile, ref waveFormatChunk, ref parentChunk, MMIO.RiffChunkFlags.FINDCHUNK) == MMIO.MMIOError.Success)
                    {
                        // 'fmt ' chunk was found. Locate additional data.
                        int skipBufferSize = Marshal.SizeOf(typeof(WAVEFORMATEX));
                        IntPtr buffer = Marshal.AllocCoTaskMem(skipBufferSize);

                        try
                        {
                            int remaining = (int)(waveFormatChunk.ckSize - infoSize);
                            // Bytes are read and discarded in pieces no larger than the structure
                            // size, only to advance the MMIO read position.
                            while (remaining > 0)
                            {
                                int count = Math.Min(remaining, skipBufferSize);
                                MMIO.Read(mmioFile, buffer, count);
                                remaining -= count;
                            }
                        }
                        finally
                        {
                            Marshal.FreeCoTaskMem(buffer);
                        }

                        buffer = Marshal.AllocCoTaskMem((int)infoSize);

                        try
                        {
                            MMIO.Read(mmioFile, buffer, infoSize);
                            Marshal.Copy(buffer, info, 0, (int)infoSize);
                        }
                        finally
                        {
                            Marshal.FreeCoTaskMem(buffer);
                        }
                    }
                }

                // Close file.
                MMIO.Close(mmioFile, MMIO.CloseFlags.None);
            }
            else
            {
                throw new IOException(string.Format(KnownConstant.ErrorFileOpening, fileName ?? "<null>"));
            }

            return info;
        }

        /// <summary>
        /// Merges the files in the given list and stores the result to the given output stream.
        /// </summary>
        /// <param name="outputStream">The stream that receives all input waves merged.</param>
        /// <param name="inputFiles">The list of files to merge.</param>
        /// <returns>a <see cref="System.Boolean"/> object for success (<value>true</value>) or failure (<value>false</value>)</returns>
        /// <remarks>All files in the given list must have similar waveform information as the one returned by <see cref="ExtractWaveFormat(string)"/>.</remarks>
        /// <remarks>No streams passed in the input list are closed.</remarks>
        public static bool MergeWaveFiles(Stream outputStream, string[] inputFiles)
        {
            bool success = true;

            try
            {
                WAVEFORMATEX wfex = null;
                int inputDataSize = 0;

                foreach (string file in inputFiles)
                {
                    // Only the first file's format is extracted. The other files are assumed to
                    // share it.
                    if (wfex == null)
                    {
                        // Extract format information.
                        wfex = ExtractWaveFormat(file);
                    }

                    // FileShare.None makes the open fail if another handle holds the file. Any
                    // exception turns the whole merge into a false result.
                    FileStream input = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None);
                    int dataChunkSize = LocateChunk(input, KnownChunk.DATA);
                    if (dataChunkSize >= 0)
                    {
                        // LocateChunk leaves the stream just past the data size field; the data
                        // chunk's declared size is counted, at most up to the end of the file, so
                        // chunks that follow it are left out.
                        inputDataSize += (int)Math.Min(dataChunkSize, input.Length - input.Position);
                    }

                    input.Close();
                }

                if (wfex != null && inputDataSize > 0)
                {
                    // Generate target file header.
                    MemoryStream inHeader = new MemoryStream();
                    BinaryWriter headerWriter = new BinaryWriter(inHeader);

                    // Write wave file header.
                    headerWriter.Write(KnownChunk.RIFF.ToCharArray());
                    // This is a placeholder for the RIFF size, overwritten below once the header
                    // length is known.
                    headerWriter.Write((int)0);
                    headerWriter.Write(KnownChunk.WAVE.ToCharArray());

                    // Write wave format header.	
                    byte[] outputArray = wfex.ToByteArray();
                    headerWriter.Write(KnownChunk.FMT.ToCharArray());
                    // Here the fmt size is the structure bytes only. No cbSize extra bytes from
                    // the source files are written.
                    headerWriter.Write(outputArray.Length);
                    headerWriter.Write(outputArray);

                    // Write header.
                    headerWriter.Write(KnownChunk.DATA.ToCharArray());
                    // Write data size.
                    headerWriter.Write(inputDataSize);

                    // Write output header.
                    int sizeData = (int)(headerWriter.BaseStream.Position - KnownChunk.RIFF.Length - 4);
                    sizeData += inputDataSize;

                    // Steps back over the 'RIFF' tag to patch the placeholder inside the in-memory
                    // header before it is copied out.
                    headerWriter.Seek(KnownChunk.RIFF.Length, SeekOrigin.Begin);
                    headerWriter.Write(sizeData);

                    // dump header to outfile
                    outputStream.Write(inHeader.GetBuffer(), 0, (int)inHeader.Length);
                    headerWriter.Close();

                    // Append all input files.
                    byte[] buffer = new byte[KnownConstant.StreamChunkSize];

                    foreach (string file in inputFiles)
                    {
                        int read = 0;
                        uint fileSize = 0;

                        FileStream input = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None);
                        // The data chunk is located again because each file's header length may
                        // differ. The copy then starts at that file's audio payload and ends with
                        // the data chunk.
                        int dataChunkSize = LocateChunk(input, KnownChunk.DATA);
                        if (dataChunkSize >= 0)
                        {
                            do
                            {
                                read = input.Read(buffer, 0, (int)Math.Min(KnownConstant.StreamChunkSize, dataChunkSize - fileSize));

                                outputStream.Write(buffer, 0, read);

                                fileSize += (uint)read;
                            }
                            while (read > 0);
                        }

                        input.Close();
                    }
                }
                else
                {
                    success = false;
                }
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Provides a simpler interface for the <see cref="Generate(Stream, Stream, WAVEFORMATEX, Action{uint})"/> method.  Constructs an instance of <see cref="WAVEFORMATEX"/> automatically with the given parameters.
        /// </summary>
        /// <param name="outputStream">The output stream.</param>
        /// <param name="inputPCMStream">The input stream, containing PCM data.</param>
        /// <param name="samplingRate">The desired sampling rate.</param>
        /// <param name="bitsPerSample">The desired bits per sample.</param>
        /// <param name="channelCount">The desired channel count.</param>
        /// <param name="completionFeedbackHandler">a <see cref="Action"/> that acts as a feedback handler when using multiple waveforms, as in TTS.</param>
        /// <returns>
        /// a <see cref="System.Boolean"/> object for success (<value>true</value>) or failure (<value>false</value>).
        /// </returns>
        public static bool Generate(Stream outputStream, Stream inputPCMStream, uint samplingRate, byte bitsPerSample, byte channelCount, Action<uint> completionFeedbackHandler)
        {
            bool success = true;

            try
            {
                success = Generate(outputStream, inputPCMStream, new WAVEFORMATEX(samplingRate, bitsPerSample, channelCount), completionFeedbackHandler);
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Generates a WAVE file from the given input stream and sequentially updates the waveform header if PCM.
        /// </summary>
        /// <param name="outputStream">The output stream.</param>
        /// <param name="inputAudioStream">The input audio stream.</param>
        /// <param name="waveFormat">The input audio format.</param>
        /// <param name="completionFeedbackHandler">a <see cref="Action"/> that acts as a feedback handler when using multiple waveforms, as in TTS.</param>
        /// <returns>
        /// a <see cref="System.Boolean"/> object for success (<value>true</value>) or failure (<value>false</value>).
        /// </returns>
        public static bool Generate(Stream outputStream, Stream inputAudioStream, WAVEFORMATEX waveFormat, Action<uint> completionFeedbackHandler)
        {
            bool success = true;

            // Establish a local delegate reference.
            Action<uint> feedbackHandler = completionFeedbackHandler;

            try
            {
                // Generate target file header.
                MemoryStream inHeader = new MemoryStream();
                BinaryWriter headerWriter = new BinaryWriter(inHeader);

                // Only the bytes from the current position onward are counted. This value is also
                // the denominator of the progress percentage.
                int nInputDataSize = (int)(inputAudioStream.Length - inputAudioStream.Position);

                // Write wave file header.
                headerWriter.Write(KnownChunk.RIFF.ToCharArray());
                headerWriter.Write((int)0);
                headerWriter.Write(KnownChunk.WAVE.ToCharArray());

                // Write wave format header.	
                byte[] outputArray = waveFormat.ToByteArray();
                headerWriter.Write(KnownChunk.FMT.ToCharArray());
                // The declared fmt size covers the 18-byte structure plus the cbSize extra bytes
                // that are expected to follow it.
                headerWriter.Write(outputArray.Length + waveFormat.cbSize);
                headerWriter.Write(outputArray);

                if (waveFormat.wFormatTag == WaveFormats.WAVE_FORMAT_IMAADPCM && waveFormat.cbSize == 2)
                {
                    // This is the IMA ADPCM extra field, samples per block = (nBlockAlign - 4 *
                    // nChannels) * 2 / nChannels + 1. For example, a 256-byte mono block gives 505.
                    // These two bytes are the cbSize bytes counted in the fmt chunk size above.
                    headerWriter.Write((short)(((waveFormat.nBlockAlign - 4 * waveFormat.nChannels) * 2 / waveFormat.nChannels) + 1));

                    // Calculate the ACM sample count
                    int numOfSamples = (int)(inputAudioStream.Length * (((waveFormat.nBlockAlign - 4f * waveFormat.nChannels) * 2f / waveFormat.nChannels + 1f) / waveFormat.nBlockAlign));

                    // Write the Fact chunk
                    headerWriter.Write(KnownChunk.FACT.ToCharArray());
                    headerWriter.Write(4);
                    headerWriter.Write(numOfSamples);
                }

                // Write header.
                headerWriter.Write(KnownChunk.DATA.ToCharArray());
                // Write data size.
                long dataSizePosition = headerWriter.BaseStream.Position;
                headerWriter.Write(nInputDataSize);

                // Write format.
                outputStream.Write(inHeader.GetBuffer(), 0, (int)inHeader.Length);
                headerWriter.Close();

                byte[] inData = new byte[KnownConstant.StreamChunkSize];
                int sizeSound = 0;
                int read;

                // Write sound data.
                do
                {
                    // Read input.
                    read = inputAudioStream.Read(inData, 0, KnownConstant.StreamChunkSize);

                    // Write to output.
                    outputStream.Write(inData, 0, read);

                    // Keep track of size.
                    sizeSound += read;

                    if (feedbackHandler != null)
                    {
                        // Process feedback.
                        feedbackHandler((uint)((sizeSound / (float)nInputDataSize) * 100));
                    }
                }
                while (read > 0); // Repeat until we have no data to write.

                // Finally fix up the wave chunk size.
                byte[] outHeader = new byte[4];
                headerWriter = new BinaryWriter(new MemoryStream(outHeader));
                // The RIFF size counts every byte after the 4-byte 'RIFF' tag and the 4-byte size
                // field. For example, a 44-byte header followed by 1000 data bytes gives 1044 - 4
                // - 4 = 1036. This relies on the output being seekable and on the header having
                // been written at output position 0.
                int waventSize = ((int)outputStream.Length) - KnownChunk.RIFF.Length - 4;
                headerWriter.Write(waventSize);
                outputStream.Seek(KnownChunk.RIFF.Length, SeekOrigin.Begin);
                outputStream.Write(outHeader, 0, 4);

                // Seek back and write new data size.
                headerWriter.BaseStream.Seek(0, SeekOrigin.Begin);
                // The same 4-byte buffer is reused for the data size. sizeSound is the count of
                // bytes actually copied, which can differ from the length estimated before the
                // copy.
                headerWriter.Write(sizeSound);

                // dataSizePosition was measured in the in-memory header, so it points at the right
                // output offset only when that header was written starting at position 0 of the
                // output.
                outputStream.Seek(dataSizePosition, SeekOrigin.Begin);
                outputStream.Write(outHeader, 0, 4);
                headerWriter.Close();
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Generates a WAVE file from the given input stream and sequentially updates the waveform header.
        /// </summary>
        /// <param name="fileName">The output file name.</param>
        /// <param name="fennorioHeader">The custom Fennorio chunk.  If empty, this parameter must be an array only.</param>
        /// <param name="dataStream">The input data stream.</param>
        /// <param name="samplingRate">The input sampling rate.</param>
        /// <param name="bitsPerSample">The input bits per sample count.</param>
        /// <param name="channelCount">The input channel count.</param>
        /// <returns>
        /// a <see cref="System.Boolean"/> object for success (<value>true</value>) or failure (<value>false</value>).
        /// </returns>
        public static bool GenerateWithFennorioHeader(string fileName, byte[] fennorioHeader, Stream dataStream, int samplingRate, byte bitsPerSample, byte channelCount)
        {
            WAVEFORMATEX waveHeader = new WAVEFORMATEX((uint)samplingRate, bitsPerSample, channelCount);
            return GenerateWithFennorioHeader(fileName, fennorioHeader, dataStream, waveHeader, null);
        }

        /// <summary>
        /// Generates a WAVE file from the given input stream and sequentially updates the waveform header.
        /// </summary>
        /// <param name="fileName">The output file name.</param>
        /// <param name="fennorioHeader">The custom Fennorio chunk.  If empty, this parameter must be an array only.</param>
        /// <param name="dataStream">The input data stream.</param>
        /// <param name="wfex">The <see cref="WAVEFORMATEX"/> input.</param>
        /// <returns>
        /// a <see cref="System.Boolean"/> object for success (<value>true</value>) or failure (<value>false</value>).
        /// </returns>
        public static bool GenerateWithFennorioHeader(string fileName, byte[] fennorioHeader, Stream dataStream, WAVEFORMATEX wfex)
        {
            return GenerateWithFennorioHeader(fileName, fennorioHeader, dataStream, wfex, null);
        }

        /// <summary>
        /// Generates a WAVE file from the given input stream and sequentially updates the waveform header.
        /// </summary>
        /// <param name="fileName">The output file name.</param>
        /// <param name="fennorioHeader">The custom Fennorio chunk.  If empty, this parameter must be an array only.</param>
        /// <param name="dataStream">The input data stream.</param>
        /// <param name="wfex">The <see cref="WAVEFORMATEX"/> input.</param>
        /// <param name="extraFormatInformation">The extra format information as per returned by the <see cref="ExtractFormatExtraInformation(string, WAVEFORMATEX)"/> method.</param>
        /// <returns>
        /// a <see cref="System.Boolean"/> object for success (<value>true</value>) or failure (<value>false</value>).
        /// </returns>
        public static bool GenerateWithFennorioHeader(string fileName, byte[] fennorioHeader, Stream dataStream, WAVEFORMATEX wfex, byte[] extraFormatInformation)
        {
            // The extra bytes must match cbSize exactly. Either the array is null and cbSize is 0,
            // or its length equals cbSize.
            if ((extraFormatInformation == null && wfex.cbSize != 0) ||
                (extraFormatInformation != null && extraFormatInformation.Length != wfex.cbSize))
            {
                throw new ApplicationException(KnownConstant.ErrorFormatExtraction);
            }

            bool success;
            MMIO.MMIOINFO mmioInfo = new MMIO.MMIOINFO();

            IntPtr mmioFile = MMIO.Open(fileName, ref mmioInfo, MMIO.MMIOFlags.WRITE | MMIO.MMIOFlags.CREATE);

            if (mmioFile != IntPtr.Zero)
            {
                IntPtr chunkData = IntPtr.Zero;

                #region CREATE RIFF RIFF CRESC WAVE fmt  DATA chunk

                MMIO.MMCKINFO riffWaveChunk = new MMIO.MMCKINFO();
                riffWaveChunk.fccType = new MMIO.FourCC(KnownChunk.WAVE);
                riffWaveChunk.ckSize = 0;

                // FINDRIFF together with fccType WAVE creates the outer RIFF/WAVE form. ckSize
                // starts at 0 and is patched when the form is ascended at the end.
                RaiseMMIOException(MMIO.CreateChunk(mmioFile, ref riffWaveChunk, MMIO.RiffChunkFlags.FINDRIFF));

                #region CREATE RIFF CRESC chunk

                MMIO.MMCKINFO riffCrescMMCKInfo = new MMIO.MMCKINFO();
                riffCrescMMCKInfo.ckid = new MMIO.FourCC(KnownChunk.CSC);
                riffCrescMMCKInfo.ckSize = 0;

                // The custom chunk is written before fmt, so it is the first subchunk in the file.
                RaiseMMIOException(MMIO.CreateChunk(mmioFile, ref riffCrescMMCKInfo, MMIO.RiffChunkFlags.None));

                // fennorioHeader must not be null. An empty array produces an empty chunk.
                chunkData = Marshal.AllocCoTaskMem(fennorioHeader.Length);

                try
                {
                    Marshal.Copy(fennorioHeader, 0, chunkData, fennorioHeader.Length);
                    MMIO.Write(mmioFile, chunkData, fennorioHeader.Length);

                    // Ascending writes the chunk's real size and pads it to an even length.
                    MMIO.Ascend(mmioFile, ref riffCrescMMCKInfo, 0);
                }
                finally
                {
                    Marshal.FreeCoTaskMem(chunkData);
                }

                #endregion

                #region CREATE RIFF fmt  chunk

                MMIO.MMCKINFO riffFormatMMCKInfo = new MMIO.MMCKINFO();
                riffFormatMMCKInfo.ckid = new MMIO.FourCC(KnownChunk.FMT);
                riffFormatMMCKInfo.ckSize = 0;

                RaiseMMIOException(MMIO.CreateChunk(mmioFile, ref riffFormatMMCKInfo, MMIO.RiffChunkFlags.None));

                // The fmt payload is the 18-byte structure followed by cbSize extra bytes.
                int structSize = Marshal.SizeOf<WAVEFORMATEX>(wfex) + wfex.cbSize;

                chunkData = Marshal.AllocCoTaskMem(structSize);

                byte[] bits = new byte[structSize];

                try
                {
                    byte[] wfexBits = wfex.ToByteArray();

                    // Copy wfex.
                    Array.Copy(wfexBits, bits, wfexBits.Length);
                    // Copy additional format information if any.
                    if (extraFormatInformation != null)
                    {
                        Array.Copy(extraFormatInformation, 0, bits, wfexBits.Length, extraFormatInformation.Length);
                    }

                    Marshal.Copy(bits, 0, chunkData, bits.Length);

                    MMIO.Write(mmioFile, chunkData, structSize);

                    MMIO.Ascend(mmioFile, ref riffFormatMMCKInfo, 0);
                }
                catch (Exception exception)
                {
                    Trace.TraceError(exception.ToString());
                }
                finally
                {
                    Marshal.FreeCoTaskMem(chunkData);
                }

                #endregion

                #region CREATE RIFF DATA chunk

                MMIO.MMCKINFO riffDataChunk = new MMIO.MMCKINFO();
                riffDataChunk.ckid = new MMIO.FourCC(KnownChunk.DATA);
                riffDataChunk.ckSize = 0;

                RaiseMMIOException(MMIO.CreateChunk(mmioFile, ref riffDataChunk, MMIO.RiffChunkFlags.None));

                byte[] dataBuffer = new byte[KnownConstant.StreamChunkSize];

                chunkData = Marshal.AllocCoTaskMem(KnownConstant.StreamChunkSize);
                try
                {
                    int read;
                    do
                    {
                        read = dataStream.Read(dataBuffer, 0, KnownConstant.StreamChunkSize);
                        // read may be smaller than the buffer. The final zero-length read writes
                        // nothing.
                        Marshal.Copy(dataBuffer, 0, chunkData, read);
                        MMIO.Write(mmioFile, chunkData, read);
                    }
                    while (read > 0);

                    MMIO.Ascend(mmioFile, ref riffDataChunk, 0);
                }
                finally
                {
                    Marshal.FreeCoTaskMem(chunkData);
                }

                #endregion

                #region CREATE RIFF RIFF chunk

                // Ascending the outer chunk patches the RIFF size once all subchunks have been
                // written.
                MMIO.Ascend(mmioFile, ref riffWaveChunk, 0);

                #endregion

                #endregion

                // Close file.
                MMIO.Close(mmioFile, MMIO.CloseFlags.None);
                success = true;
            }
            else
            {
                throw new ApplicationException(string.Format(KnownConstant.ErrorFileCreation, fileName));
            }

            return success;
        }

        /// <summary>
        /// Locates a chunk in the suppied stream.
        /// </summary>
        /// <param name="stream">The file stream.</param>
        /// <param name="chunkName">The chunk to look for.</param>
        /// <returns>
        /// a <see cref="System.Int32"/> object or -1 if chunk cannot be found.
        /// </returns>
        public static int LocateChunk(Stream stream, string chunkName)
        {
            int chunkSize = -1; // Assume failure.

            long positionBackup = stream.Position;

            BinaryReader reader = new BinaryReader(stream);
            // The scan always starts at the beginning of the stream, whatever the caller's
            // position.
            reader.BaseStream.Seek(0, SeekOrigin.Begin);

            // Verify RIFF.
            if (new string(reader.ReadChars(KnownChunk.RIFF.Length)).Equals(KnownChunk.RIFF, StringComparison.OrdinalIgnoreCase))
            {
                // Skip size field.
                reader.BaseStream.Seek(4, SeekOrigin.Current);

                // Verify WAVE.
                if (new string(reader.ReadChars(KnownChunk.WAVE.Length)).Equals(KnownChunk.WAVE, StringComparison.OrdinalIgnoreCase))
                {
                    // Parse chunks.
                    try
                    {
                        do
                        {
                            if (new string(reader.ReadChars(4)).Equals(chunkName, StringComparison.OrdinalIgnoreCase))
                            {
                                // Found it.
                                chunkSize = reader.ReadInt32();
                                break;
                            }
                            else
                            {
                                // Skip chunk.  Keep the word padding into account.
                                int size = reader.ReadInt32();
                                // RIFF chunks are padded to an even length. For example, a
                                // declared size of 17 skips 18 bytes.
                                size += size % 2;

                                reader.BaseStream.Seek(size, SeekOrigin.Current);
                            }
                        }
                        while (reader.BaseStream.Position <= reader.BaseStream.Length);
                    }
                    catch
                    {
                        // Ignore errors in this case as we probably just reached the end of available data.
                    }
                }
            }

            // The caller's position is restored only when the chunk was not found.
            if (chunkSize == -1)
            {
                stream.Position = positionBackup;
            }

            return chunkSize;
        }

        /// <summary>
        /// Raises an exception with the given error code.
        /// </summary>
        /// <param name="errorCode">The MMIO error code.</param>
        private static void RaiseMMIOException(MMIO.MMIOError errorCode)
        {
            if (errorCode != MMIO.MMIOError.Success)
            {
                throw new ApplicationException(KnownConstant.MMIOExceptionPrefix + errorCode.ToString());
            }
        }

        /// <summary>
        /// Constrains the ongoing stream to the specified length.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="length">The specified length.</param>
        /// <remarks>This method assumes contrainsts similar to the <see cref="LocateChunk(Stream, string)"/> method.</remarks>
        public static void SetWaveStreamLength(Stream stream, int length)
        {
            // -1 means not found. A data chunk of size 0 still returns 0 and is rewritten.
            if (LocateChunk(stream, KnownChunk.DATA) > -1)
            {
                // Step back to the data size field.
                stream.Seek(-4, SeekOrigin.Current);

                // Overwrite length.
                new BinaryWriter(stream).Write(length);
            }
        }

        /// <summary>
        /// Describes the basic waveform format.  This is the data stream used in WAV PCM files.
        /// </summary>
        /// <remarks>Very similar to a LPWAVEFORMATEX structure.  Lacks version information though.</remarks>
        [Serializable]
        [DataContract]
        [StructLayout(LayoutKind.Sequential, Pack = 2, Size = 18)]
        public class WAVEFORMATEX
        {
            /// <summary>Enumerates all possible supported audio codec formats.</summary>
            public short wFormatTag;

            /// <summary>Represents the number of audio channels.</summary>
            /// <remarks>1 for mono, 2 for stereo, etc...</remarks>
            public short nChannels;

            /// <summary>Represents the count of sampling rate per second per channel.</summary>
            /// <remarks>Usually the samples per second value is calculated by <see cref="WaveFormats.nSamplesPerSec"/> = <see cref="WaveFormats.nChannels"/> * audio length (s) * <see cref="WaveFormats.nAvgBytesPerSec"/>.</remarks>
            public int nSamplesPerSec;

            /// <summary>Represents the data rate of the wave data, in bytes per second.</summary>
            public int nAvgBytesPerSec;

            /// <summary>Represents the block alignment size, in bytes.</summary>
            /// <remarks>For PCM files, this value can be computed as such: (nChannels &lt;&lt; 1) # tells how many bytes to read for a single data block.</remarks>
            public short nBlockAlign;

            /// <summary>Represents the count of bits per sample.</summary>
            /// <remarks>
            /// <para>Usually compatible values include 8 or 16 bits per sample.</para>
            /// <para>Values of 16 assume that each sample is comprised of 2 bytes of storage data.</para>
            /// </remarks>
            public short wBitsPerSample;

            /// <summary>This element is used for additional format information.</summary>
            /// <remarks>
            /// <para>For non-PCM formats, the stream after the last element is formated this way:</para>
            /// <para><see cref="WaveFormats.cbSize">cb_size</see> bytes of additional parameters for <see cref="WaveFormats.wFormatTag">Format Tag</see> formats that require such parameters.</para>
            /// </remarks>
            public short cbSize;

            /// <summary>Represents the length of data written in a stream when rendering a waveform property structure, in bytes.</summary>
            public const int Size = 18;

            /// <summary>
            /// Initializes a new instance of the <see cref="WaveFile.WAVEFORMATEX"/> class.  Initializes the object to empty PCM values.
            /// </summary>
            public WAVEFORMATEX()
            {
                this.cbSize = 0;
                this.nChannels = 0;
                this.nSamplesPerSec = 0;
                this.wBitsPerSample = 0;
                this.wFormatTag = WaveFormats.WAVE_FORMAT_PCM;

                this.nBlockAlign = 0;
                this.nAvgBytesPerSec = 0;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="WAVEFORMATEX"/> class.
            /// </summary>
            /// <param name="samplingRate">The desired sampling rate.</param>
            /// <param name="bitsPerSample">The desired bits per sample.</param>
            /// <param name="channelCount">The desired channel count.</param>
            public WAVEFORMATEX(uint samplingRate, byte bitsPerSample, byte channelCount)
            {
                this.cbSize = 0;
                this.nChannels = channelCount;
                this.nSamplesPerSec = (int)samplingRate;
                this.wBitsPerSample = bitsPerSample;
                this.wFormatTag = WaveFormats.WAVE_FORMAT_PCM;

                // Bytes per frame across all channels. For example, 2 channels at 16 bits give 4,
                // and at 44100 Hz line 788 gives 176400 bytes per second.
                this.nBlockAlign = (short)(this.nChannels * this.wBitsPerSample / 8);
                this.nAvgBytesPerSec = this.nSamplesPerSec * this.nBlockAlign;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="WAVEFORMATEX"/> class.  This version is specific to ADPCM files.
            /// </summary>
            /// <param name="samplingRate">The desired sampling rate.</param>
            /// <param name="bitsPerSample">The desired bits per sample.</param>
            /// <param name="channelCount">The desired channel count.</param>
            /// <param name="blockAlignment">The desired block alignment.</param>
            public WAVEFORMATEX(uint samplingRate, short bitsPerSample, short channelCount, short blockAlignment)
            {
                // The two extra bytes hold samples per block, as written by Generate.
                this.cbSize = 2; // ADPCM-specific parameter.
                this.nChannels = channelCount;
                this.nSamplesPerSec = (int)samplingRate;
                this.wBitsPerSample = bitsPerSample;
                this.wFormatTag = WaveFormats.WAVE_FORMAT_IMAADPCM;

                this.nBlockAlign = blockAlignment;

                // For example, mono with a 256-byte block gives (256 - 4) * 2 / 1 + 1 = 505 samples,
                // and stereo with a 512-byte block the same 505 samples per channel.
                // At 22050 Hz that is 256 * 22050 / 505 = 11177 bytes per second after integer
                // division.
                int samplesPerBlock = (((this.nBlockAlign - 4 * this.nChannels) * 2) / this.nChannels) + 1;
                this.nAvgBytesPerSec = (this.nBlockAlign * this.nSamplesPerSec / samplesPerBlock);
            }

            /// <summary>
            /// Maps the given byte array to a <see cref="WAVEFORMATEX"/> object.
            /// </summary>
            /// <param name="array">The input array.</param>
            /// <returns>
            /// a <see cref="WAVEFORMATEX"/> object.
            /// </returns>
            public static WAVEFORMATEX FromByteArray(byte[] array)
            {
                WAVEFORMATEX wfex;

                try
                {
                    IntPtr lpRaw = Marshal.AllocHGlobal(array.Length);
                    Marshal.Copy(array, 0, lpRaw, array.Length);
                    // Any marshalling failure yields null instead of an exception.
                    wfex = Marshal.PtrToStructure(lpRaw, typeof(WAVEFORMATEX)) as WAVEFORMATEX;
                    Marshal.FreeHGlobal(lpRaw);
                }
                catch
                {
                    wfex = null;
                }

                return wfex;
            }

            /// <summary>
            /// Extracts a byte array representation of this structure.
            /// </summary>
            /// <returns>
            /// a <see cref="System.Byte"/> array.
            /// </returns>
            public byte[] ToByteArray()
            {
                byte[] array;
                // Sequential layout with Size = 18 gives 2+2+4+4+2+2+2 = 18 bytes.
                int size = Marshal.SizeOf<WAVEFORMATEX>(this);

                array = new byte[size];
                IntPtr lpRaw = Marshal.AllocHGlobal(size);
                // false because the fresh unmanaged buffer holds no earlier structure to release.
                Marshal.StructureToPtr<WAVEFORMATEX>(this, lpRaw, false);
                Marshal.Copy(lpRaw, array, 0, size);
                Marshal.FreeHGlobal(lpRaw);

                return array;
            }

            /// <summary>
            /// Overload for byte cocnatenation.
            /// </summary>
            /// <param name="wfex">The object to convert.</param>
            /// <returns>a <see cref="System.Byte"/> array compriging exactly the same than <see cref="ToByteArray"/></returns>
            public static explicit operator byte[] (WAVEFORMATEX wfex)
            {
                return wfex.ToByteArray();
            }
        }

        /// <summary>
        /// Determines commonly used wave file embedded chunks.
        /// </summary>
        private static class KnownChunk
        {
            /// <summary>Represents the 'CSC ' chunk name.</summary>
            public const string CSC = "CSC ";

            /// <summary>Represents the 'data' chunk name.</summary>
            public const string DATA = "data";

            /// <summary>Represents the 'fact' chunk name.</summary>
            public const string FACT = "fact";

            /// <summary>Represents the 'fmt ' chunk name.</summary>
            public const string FMT = "fmt ";

            /// <summary>Represents the 'RIFF' chunk name.</summary>
            public const string RIFF = "RIFF";

            /// <summary>Represents the 'WAVE' chunk name.</summary>
            public const string WAVE = "WAVE";

            /// <summary>Represents the 'LIST' chunk name.</summary>
            public const string LIST = "LIST";
        }

        /// <summary>
        /// Known string formats.
        /// </summary>
        private static class KnownConstant
        {
            /// <summary>Represents the prefixed string for file creation errors.</summary>
            public const string ErrorFileCreation = "File creation failure ({0}).";

            /// <summary>Represents the prefixed string for file opening errors.</summary>
            public const string ErrorFileOpening = "Unable to open file {0}.";

            /// <summary>Represents the exception raised when extracting format fails.</summary>
            public const string ErrorFormatExtraction = "Unable to extract wave format.";

            /// <summary>Represents the prefixed string for MMIO exceptions.</summary>
            public const string MMIOExceptionPrefix = "MMIO Error : ";

            /// <summary>Represents the default chunk processing size.</summary>
            public const int StreamChunkSize = 65536;
        }

        /// <summary>
        /// Determines a list of commonly used wave formats.
        /// </summary>
        public static class WaveFormats
        {
            ///<summary>Represents the identifier for standard PCM wave files.</summary>
            public const int WAVE_FORMAT_PCM = 1;

            ///<summary>Represents the identifier for IMA ADPCM wave files.</summary>
            public const int WAVE_FORMAT_IMAADPCM = 17;

            ///<summary>Represents the identifier for GSM 6.10 wave files.</summary>
            public const int WAVE_FORMAT_GSM610 = 49;
        }
    }
}
