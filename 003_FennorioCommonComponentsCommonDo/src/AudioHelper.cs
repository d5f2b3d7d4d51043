/*
 * Converts times into byte positions in raw audio data, aligned to whole sample blocks, and
 * silences a byte range of a stream by overwriting it with zeros.
 */
using System.IO;

namespace Fennorio.CommonComponents.CommonDomain
{
    public static class AudioHelper
    {
        public static long AlignToBlock(long offset, int blockAlignment)
        {
            // For non-negative offsets this rounds down to a multiple of blockAlignment; for
            // example, 1003 with 4 gives 1000.
            return offset - offset % blockAlignment;
        }
        public static int ConvertTimeSpanToPosition(System.TimeSpan audioTime, int rawBytesPerSeconds, short nBlockAlign)
        {
            // Example: 1.5 s at 176400 bytes per second gives 264600, which is already a multiple
            // of a block align of 4.
            long newPosition = audioTime.Ticks * rawBytesPerSeconds / System.TimeSpan.TicksPerSecond;
            int newWavePosition = (int)AudioHelper.AlignToBlock(newPosition, nBlockAlign);

            return newWavePosition;
        }
        public static void MuteSoundInStream(Stream soundStream, int startPosition, int endPosition)
        {
            if (startPosition > soundStream.Length || endPosition > soundStream.Length || startPosition > endPosition)
                throw new System.ArgumentOutOfRangeException();

            // A new byte array is all zeros, so writing it clears the range from startPosition up
            // to, but not including, endPosition.
            byte[] outputArray = new byte[endPosition - startPosition];
            soundStream.Seek(startPosition, SeekOrigin.Begin);
            soundStream.Write(outputArray, 0, outputArray.Length);
            // Rewinds so the caller reads from the start after the change; the stream must be
            // seekable and writable.
            soundStream.Seek(0, SeekOrigin.Begin);
        }
    }
}
