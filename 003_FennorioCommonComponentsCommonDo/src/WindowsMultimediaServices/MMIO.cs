using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Fennorio.CommonComponents.CommonDomain.WindowsMultimediaServices
{
    public static class MMIO
    {
        #region Public Interface - P/Invoke Methods
        [DllImport("winmm.dll", EntryPoint = "mmioAdvance")]
        public static extern MMIOError Advance(IntPtr hmmio, [In, Out] ref MMIOINFO pmmioinfo, RWMode fuAdvance);

        [DllImport("winmm.dll", EntryPoint = "mmioAscend")]
        public static extern MMIOError Ascend(IntPtr hmmio, [In, Out] ref MMCKINFO lpck, int uFlags);

        [DllImport("winmm.dll", EntryPoint = "mmioClose")]
        public static extern MMIOError Close(IntPtr hmmio, CloseFlags uFlags);

        [DllImport("winmm.dll", EntryPoint = "mmioCreateChunk")]
        public static extern MMIOError CreateChunk(IntPtr hmmio, [In, Out] ref MMCKINFO lpck, RiffChunkFlags uFlags);

        [DllImport("winmm.dll", EntryPoint = "mmioDescend")]
        public static extern MMIOError Descend(IntPtr hmmio, [In, Out] ref MMCKINFO lpck, [In, Out] ref MMCKINFO lpckParent, RiffChunkFlags uFlags);

        /// <summary>
        /// Private overload so callers can pass IntPtr.Zero for the parent when descending at the
        /// top level of the file, where there is no enclosing chunk.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mmioDescend")]
        private static extern MMIOError Descend(IntPtr hmmio, [In, Out] ref MMCKINFO lpck, IntPtr lpckParent, RiffChunkFlags uFlags);

        public static MMIOError Descend(IntPtr hmmio, ref MMCKINFO lpck, RiffChunkFlags uFlags) => Descend(hmmio, ref lpck, IntPtr.Zero, uFlags);

        [DllImport("winmm.dll", EntryPoint = "mmioFlush")]
        public static extern MMIOError Flush(IntPtr hmmio, FlushFlags uFlags);

        [DllImport("winmm.dll", EntryPoint = "mmioGetInfo")]
        public static extern MMIOError GetInfo(IntPtr hmmio, [In, Out] ref MMIOINFO pmmioinfo, int fuInfo);

        /// <summary>
        /// Returns a native handle, with IntPtr.Zero on failure; the reason is then in wErrorRet of
        /// the passed MMIOINFO, and every handle needs a matching Close.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mmioOpenW", CharSet = CharSet.Unicode)]
        public static extern IntPtr Open([In] string szFileName, [In, Out] ref MMIOINFO lpmmioinfo, MMIOFlags dwOpenFlags);

        /// <summary>
        /// Returns the byte count read, 0 at end of file or -1 on error, rather than an error code.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mmioRead")]
        public static extern int Read(IntPtr hmmio, IntPtr pch, int cch);

        [DllImport("winmm.dll", EntryPoint = "mmioRenameW", CharSet = CharSet.Unicode)]
        public static extern MMIOError Rename([In] string pszFileName, [In] string pszNewFileName, [In, Out] ref MMIOINFO pmmioinfo, int fdwRename);

        /// <summary>
        /// Returns the new file position, or -1 if the seek failed, rather than an error code.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mmioSeek")]
        public static extern int Seek(IntPtr hmmio, int lOffset, SeekFlags iOrigin);

        [DllImport("winmm.dll", EntryPoint = "mmioSetBuffer")]
        public static extern MMIOError SetBuffer(IntPtr hmmio, IntPtr pchBuffer, int cchBuffer, int fuBuffer);

        [DllImport("winmm.dll", EntryPoint = "mmioSetInfo")]
        public static extern MMIOError SetInfo(IntPtr hmmio, [In] ref MMIOINFO pmmioinfo, int fuInfo);

        /// <summary>
        /// Returns the number of bytes written, or -1 on error; the buffer pointed to by h needs at
        /// least cch bytes.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mmioWrite")]
        public static extern int Write(IntPtr hmmio, IntPtr h, int cch);
        #endregion

        #region Public Interface - Structs
        /// <summary>
        /// Provides a type that can be used to create four coded character (FOURCC) values. These 32-bit values serve as unique identifiers for chunks and lists in RIFF files.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct FourCC
        {
            [FieldOffset(0)]
            private Int32 fourCC;

            public FourCC(Int32 value)
            {
                this.fourCC = value;
            }

            /// <summary>
            /// Only the length is checked; a character outside ASCII becomes a single '?' byte, so
            /// the four bytes still line up with the four characters.
            /// </summary>
            public FourCC(String fccString)
            {
                if (fccString.Length == 4)
                {
                    this.fourCC = 0;
                    byte[] strAsBytes = System.Text.Encoding.ASCII.GetBytes(fccString);
                    LoadFourCC(strAsBytes[0], strAsBytes[1], strAsBytes[2], strAsBytes[3]);
                }
                else
                    throw new ArgumentException("FourCC string must be 4 characters long.");
            }

            /// <summary>
            /// Packs the first character into the low byte, the order RIFF stores IDs on disk;
            /// "RIFF" gives 0x46464952.
            /// </summary>
            private void LoadFourCC(byte c0, byte c1, byte c2, byte c3)
            {
                this.fourCC = c0;
                this.fourCC = this.fourCC | (c1 << 8);
                this.fourCC = this.fourCC | (c2 << 16);
                // Shifting byte 3 by 24 can set the sign bit, so an ID whose last byte is 0x80 or
                // more becomes a negative Int32; that is expected for this field.
                this.fourCC = this.fourCC | (c3 << 24);
            }

            public Int32 ToInt32()
            {
                return this.fourCC;
            }

            public static explicit operator Int32(FourCC value)
            {
                return value.ToInt32();
            }
        }
        #endregion

        #region Public Interface - Struct Flags
        /// <summary>
        /// These are flags definitions for MMCKINFO.dwFlags
        /// </summary>
        [Flags]
        public enum ChunkInfoFlags
        {
            None        = 0,
            /// <summary>
            /// Dirty
            /// </summary>
            DIRTY       = 268435456, // 0x10000000
        }
        /// <summary>
        /// These are flags definitins for mmioClose
        /// </summary>
        [Flags]
        public enum CloseFlags
        {
            None        = 0,
            /// <summary>
            /// The handle passed in to mmioClose() should be closed as well as the buffer. 
            /// </summary>
            FHOPEN      = 16, // 0x0010
        }
        [Flags]
        public enum FlushFlags
        {
            None            = 0,
            /// <summary>
            /// Forces all pending buffered I/O from the memory buffer to be written to the file. 
            /// </summary>
            EMPTYBUF        = 16, // 0x0010
        }
        #endregion

        #region Public Interface - Known Constants
        /// <summary>
        /// MMIOError values are built from this base, so error codes run from 257 upward and 0
        /// means success.
        /// </summary>
        static class KnownConstants
        {
            /// <summary>
            /// Starting value for MMIOError codes.
            /// </summary>
            public const int MMIOErrorBase = 256; // 0x0100
        }
        #endregion

        #region Public Interface - Known DLL Names
        static class KnownDLLNames
        {
            /// <summary>
            /// The name of the Windows Multimedia DLL.  This should be consistent for all OS platfomrs that have this common Multimedia service available. 
            /// </summary>
            public const String Win32Multimedia = "winmm.dll";
        }
        #endregion

        #region Public Interface - Known Entry Points
        static class KnownEntryPoints
        {
            /// <summary>
            /// The entry point for the function "mmioOpenW"
            /// </summary>
            public const String mmioOpen    = "mmioOpenW";
            /// <summary>
            /// The entry point for the function "mmioRename"
            /// </summary>
            public const String mmioRename  = "mmioRenameW";
        }
        #endregion

        #region Public Interface - DLL Enum Types
        /// <summary>
        /// This enumeration is a complete list of all mmio Error codes generated by the winmm Win32 API
        /// </summary>
        public enum MMIOError
        {
            /// <summary>
            /// No error.
            /// </summary>
            NoError         = 0,
            Success         = NoError,
            /// <summary>
            /// File not found.
            /// </summary>
            FileNotFound    = (KnownConstants.MMIOErrorBase + 1),
            /// <summary>
            /// Out of memory.
            /// </summary>
            OutOfMemory     = (KnownConstants.MMIOErrorBase + 2),
            /// <summary>
            /// Cannot open file.
            /// </summary>
            CannotOpen      = (KnownConstants.MMIOErrorBase + 3),
            /// <summary>
            /// Cannot close file.
            /// </summary>
            CannotClose     = (KnownConstants.MMIOErrorBase + 4),
            /// <summary>
            /// Cannot read file.
            /// </summary>
            CannotRead      = (KnownConstants.MMIOErrorBase + 5),
            /// <summary>
            /// Cannot write file.
            /// </summary>
            CannotWrite     = (KnownConstants.MMIOErrorBase + 6),
            /// <summary>
            /// Cannot seek file.
            /// </summary>
            CannotSeek      = (KnownConstants.MMIOErrorBase + 7),
            /// <summary>
            /// Cannot expand file. 
            /// </summary>
            CannotExpand    = (KnownConstants.MMIOErrorBase + 8),
            /// <summary>
            /// Returned by Descend when the searched chunk is not found before the end of the
            /// parent chunk or file.
            /// </summary>
            ChunkNotFound   = (KnownConstants.MMIOErrorBase + 9),
            /// <summary>
            /// Unbuffered.
            /// </summary>
            Unbuffered      = (KnownConstants.MMIOErrorBase + 10),
            /// <summary>
            /// Path not found.
            /// </summary>
            PathNotFound    = (KnownConstants.MMIOErrorBase + 11),
            /// <summary>
            /// Access is denied.
            /// </summary>
            AccessDenied    = (KnownConstants.MMIOErrorBase + 12),
            /// <summary>
            /// Sharing violation. 
            /// </summary>
            SharingViolation = (KnownConstants.MMIOErrorBase + 13),
            /// <summary>
            /// Network error;
            /// </summary>
            NetworkError     = (KnownConstants.MMIOErrorBase + 14),
            /// <summary>
            /// Too many open files.
            /// </summary>
            TooManyOpenFiles = (KnownConstants.MMIOErrorBase + 15),
            /// <summary>
            /// Invalid file. 
            /// </summary>
            InvalidFile      = (KnownConstants.MMIOErrorBase + 16),
        }
        #endregion

        #region Public Interface - Struct Flags
        /// <summary>
        /// These are flags definitions for MMIOFlags.
        /// </summary>
        [Flags]
        public enum MMIOFlags
        {
            /// <summary>
            /// Indicates an Access Mode. Open file for reading only.
            /// </summary>
            READ = 0, // 0x00000000
            /// <summary>
            /// Indicates an Access Mode. Open file for reading/writing.
            /// </summary>
            READWRITE = 2, // 0x00000002
            /// <summary>
            /// Indicates an Access Mode. Open file for writing only .
            /// </summary>
            WRITE = 1, // 0x00000001
            /// <summary>
            /// Indicates an Buffer Control Flag. If the file does not exist, it is created and then opened with exclusive-access.
            /// </summary>
            CREATE = 4096, // 0x00001000
            /// <summary>
            /// Indicates an Buffer Control Flag. Parses the file and sets up the IOProc.
            /// </summary>
            PARSE = 256, // 0x00000100
            /// <summary>
            /// Indicates an Buffer Control Flag. Deletes the named file.
            /// </summary>
            DELETE = 512, // 0x00000200
            /// <summary>
            /// Indicates an Buffer Control Flag. Opens the file for existence test only: does not open the file.
            /// </summary>
            EXIST = 16384, // 0x00004000
            /// <summary>
            /// Indicates an Buffer Control Flag. MMIO should not allocate a memory buffer. However, the client should call the mmioSetBuffer function to provide its own I/O memory buffer.
            /// </summary>
            ALLOCBUF = 65536, // 0x00010000
            /// <summary>
            /// Indicates that a temporary file should be opened for I/O. This flag cannot be used when a filename has been provided (presumably for security reasons). See mmioOpen. 
            /// </summary>
            GETTEMP = 131072, // 0x00020000
            /// <summary>
            /// Indicates that the contents of the memory buffer have changed and that the data should be written to disk if buffer is flushed.
            /// </summary>
            DIRTY = 268435456, // 0x10000000
        }
        /// <summary>
        /// These are flags definitions for mmioDescend and mmioCreateChunk.
        /// </summary>
        [Flags]
        public enum RiffChunkFlags
        {
            /// <summary>
            /// FINDRIFF and CREATERIFF share 32 and FINDLIST and CREATELIST share 64, so the
            /// meaning depends on whether the value goes to Descend or CreateChunk.
            /// </summary>
            None = 0,
            /// <summary>
            /// Find a chunk (used with mmioDescend).
            /// </summary>
            FINDCHUNK  = 16, // 0x0010
            /// <summary>
            /// Find a RIFF chunk (used with mmioDescend).
            /// </summary>
            FINDRIFF   = 32, // 0x0020
            /// <summary>
            /// Find a LIST chunk. (used with mmioDescend).
            /// </summary>
            FINDLIST   = 64, // 0x0040
            /// <summary>
            /// Create a RIFF chunk (used with mmioCreateChunk).
            /// </summary>
            CREATERIFF = 32, // 0x0020
            /// <summary>
            /// Create a LIST chunk (used with mmioCreateChunk).
            /// </summary>
            CREATELIST = 64, // 0x0040
        }
        /// <summary>
        /// Origin for Seek: SET counts from the file start, CUR from the current position, END from
        /// the end of the file.
        /// </summary>
        public enum SeekFlags
        {
             SET   = 0, // 0x0000
             CUR   = 1, // 0x0001
             END   = 2, // 0x0002
        }
        /// <summary>
        /// These values are meant to be combined with an access mode in the open flags; READWRITE |
        /// DENYWRITE gives 0x22.
        /// </summary>
        public enum ShareMode
        {
            /// <summary>
            /// Compatibility mode
            /// </summary>
            COMPAT     = 0, // 0x0000
            /// <summary>
            /// Exclusive-access mode.
            /// </summary>
            EXCLUSIVE  = 16, // 0x0010
            /// <summary>
            /// Deny-write mode.
            /// </summary>
            DENYWRITE  = 32, // 0x0020
            /// <summary>
            /// Deny-read mode.
            /// </summary>
            DENYREAD   = 48, // 0x0030
            /// <summary>
            /// Deny-none mode.
            /// </summary>
            DENYNONE   = 64, // 0x0040  deny neither reads nor writes 
        }
        #endregion

        #region Public Interface - DLL Structs
        /// <summary>
        /// The MMCKINFO structure provides information about a RIFF or to-be-RIFF chunk. If ckid is "RIFF" it is a RIFF chunk. If ckid is "LIST" then fccType will be "RIFF" hence a RIFF LIST chunk. 
        /// In general, mmioDescend and mmioCreateChunk set the MMCKINFO structure passed to it.
        /// Description taken from MSDN online reference for RIFF chunks.
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/multimed/htm/_win32_chunk_structure.asp 
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct MMCKINFO
        {
            /// <summary>
            /// FourCC chunk ID
            /// </summary>
            [FieldOffset(0)]
            public FourCC ckid; // chunk ID
            /// <summary>
            /// Chunk size
            /// </summary>
            [FieldOffset(4)]
            public Int32 ckSize; // chunk size
            /// <summary>
            /// Filled in only for chunks whose ID is RIFF or LIST; other chunks do not have a form
            /// type.
            /// </summary>
            [FieldOffset(8)]
            public FourCC fccType; // form type or list type
            /// <summary>
            /// Offset of data portion of chunk
            /// </summary>
            [FieldOffset(12)]
            public Int32 dwDataOffset; // offset of data portion of chunk
            /// <summary>
            /// Flags used by mmio routines.
            /// </summary>
            [FieldOffset(16)]
            public ChunkInfoFlags dwFlags; // flags used by mmio routines 
        }

        /// <summary>
        /// Used by mmioAdvance.
        /// </summary>
        public enum RWMode
        {
            READ       = 0, // 0x00000000 
            WRITE      = 1, // 0x00000001 
            READWRITE  = 2, // 0x00000002
        }

        /// <summary>
        /// Used for buffered and unbuffered IO in combination with the various other librayr functions.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct MMIOINFO
        {
            #region Passed in Parameters
            /// <summary>
            /// MMIO Buffering and Access Flags
            /// </summary>
            [FieldOffset(0)]
            public MMIOFlags    dwFlags;
            /// <summary>
            /// I/O Procedure for file IO
            /// </summary>
            [FieldOffset(4)]
            public FourCC       fccIOProc;
            /// <summary>
            /// Procedure Callbacks for file structure
            /// </summary>
            [FieldOffset(8)]
            public IntPtr       pIOProc;
            /// <summary>
            /// MMIOError Return Value
            /// </summary>
            [FieldOffset(12)]
            public MMIOError    wErrorRet;
            /// <summary>
            /// Windows Task for the file
            /// </summary>
            [FieldOffset(16)]
            public IntPtr       htask;
            #endregion

            #region Buffer Fields
            /// <summary>
            /// Buffer Size
            /// </summary>
            [FieldOffset(20)]
            public Int32        cchBuffer;
            /// <summary>
            /// Buffer Handle
            /// </summary>
            [FieldOffset(24)]
            public IntPtr        pchBuffer;
            /// <summary>
            /// Nest location in the buffer
            /// </summary>
            [FieldOffset(28)]
            public IntPtr        pchNext;
            /// <summary>
            /// End location in the buffer of read data
            /// </summary>
            [FieldOffset(32)]
            public IntPtr        pchEndRead;
            /// <summary>
            /// End location of the buffer of write data
            /// </summary>
            [FieldOffset(36)]
            public IntPtr        pchEndWrite;
            /// <summary>
            /// Offset of the current location in the buffer from the beginning of the buffer
            /// </summary>
            [FieldOffset(40)]
            public Int32        lBufOffset;
            #endregion

            #region IO and Data Fields
            /// <summary>
            /// Offset of the I/O pointer from the beginning of the RIFF file
            /// </summary>
            [FieldOffset(44)]
            public Int32        lDiskOffset;
            /// <summary>
            /// The three adwInfo fields hold the native info array as separate integers; each keeps
            /// state for the I/O procedure in use.
            /// </summary>
            [FieldOffset(48)]
            public Int32        adwInfo1;
            [FieldOffset(52)]
            public Int32        adwInfo2;
            [FieldOffset(56)]
            public Int32        adwInfo3;
            /// <summary>
            /// Reserved for driver
            /// </summary>
            [FieldOffset(60)]
            public Int32        dwReserved1;
            /// <summary>
            /// Reserved
            /// </summary>
            [FieldOffset(64)]
            public Int32        dwReserved2;
            /// <summary>
            /// Reserved Handle
            /// </summary>
            [FieldOffset(68)]
            public IntPtr       hmmio;
            #endregion
        }
        #endregion
    }
}
