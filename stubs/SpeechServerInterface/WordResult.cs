// Stand-in for the speech server interface library of the larger product, which no registry
// serves. Part 003 only carries its WordResult as a property of RecognizedWord, so this holds the
// one type, empty.
using System;

[assembly: CLSCompliant(true)]

namespace Fennorio.Atlas.CommonComponents.SpeechServerInterface
{
    [Serializable]
    public class WordResult
    {
    }
}
