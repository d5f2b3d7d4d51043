/*
 * Marks whether a job is new, not yet initialized or existing.
 */
namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    public enum JobInitializationStatus
    {
        New,
        Uninitialized,
        Existing
    }
}
