/*
 * Classifies characters as left-spaced, right-spaced or non-spaced, with LeftSpacedCharacters as
 * zero.
 */
namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    public enum SpaceCharacterGroup
    {
        LeftSpacedCharacters,
        RightSpacedCharacters,
        NonSpacedCharacters
    }
}
