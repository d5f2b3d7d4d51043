/*
 * Describes a grammar by two read-only strings: a display name and a path.
 */
namespace Fennorio.CommonComponents.CommonDomain
{
    public interface ISRGrammar
    {
        string DisplayName { get; }
        string Path { get; }
    }
}
