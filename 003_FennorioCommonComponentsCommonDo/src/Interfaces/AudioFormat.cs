/*
 * Lists the supported PCM audio formats by sample rate, channel and bit depth, with Invalid as the
 * zero default.
 */
using System;

namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    [CLSCompliant(true)]
    public enum AudioFormat
    {
        Invalid,
        PCM_8KHZ_MONO_16BIT,
        PCM_8KHZ_MONO_8BIT,
        PCM_11KHZ_MONO_8BIT,
        PCM_11KHZ_MONO_16BIT,
        PCM_16KHZ_MONO_8BIT,
        PCM_16KHZ_MONO_16BIT
    }
}
