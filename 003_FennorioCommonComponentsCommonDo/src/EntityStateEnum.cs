/*
 * Four entity states; Unchanged is 0, so it is the default value.
 */
namespace Fennorio.CommonComponents.CommonDomain
{
    public enum EntityStateEnum
    {
        Unchanged,
        Added,
        Modified,
        Deleted
    }
}
