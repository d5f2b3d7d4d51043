/*
 * Declares data-contract types that have no members of their own, so whatever a serializer writes
 * for one of them comes only from its base class.
 */
using System.Runtime.Serialization;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    // Business objects that this library only carries (as properties of other bags or in the
    // data provider and service contracts); their data is filled in by the product's data layer.

    [DataContract]
    public class ApplicationSettingsBag : BagBase
    {
    }

    /// <summary>
    /// With no Name set on DataContract, each contract name is the class name, so renaming a class
    /// changes the name that the contracts exchange.
    /// </summary>
    [DataContract]
    public class AuthorCounterBag : BagBase
    {
    }

    [DataContract]
    public class CosignerBag : BagBase
    {
    }

    [DataContract]
    public class DashboardBag : BagBase
    {
    }

    [DataContract]
    public class DashboardHeadingBag : BagBase
    {
    }

    [DataContract]
    public class DepartmentAutotextBag : BagBase
    {
    }

    [DataContract]
    public class EmailBag : BagBase
    {
    }

    [DataContract]
    public class EmailConfigurationBag : BagBase
    {
    }

    [DataContract]
    public class FindingBag : BagBase
    {
    }

    [DataContract]
    public class JobAccessionsBag : BagBase
    {
    }

    [DataContract]
    public class JobHistoryBag : BagBase
    {
    }

    [DataContract]
    public class JobLockedBag : BagBase
    {
    }

    [DataContract]
    public class LocationColumnBag : BagBase
    {
    }

    [DataContract]
    public class MediaBag : BagBase
    {
    }

    [DataContract]
    public class NewsFeedBag : BagBase
    {
    }

    [DataContract]
    public class NotificationBag : BagBase
    {
    }

    [DataContract]
    public class ProblemListBag : BagBase
    {
    }

    [DataContract]
    public class ProblemQuickListBag : BagBase
    {
    }

    [DataContract]
    public class ReportGroupMemberBag : BagBase
    {
    }

    [DataContract]
    public class WebSearchBag : BagBase
    {
    }

    /// <summary>
    /// These types derive directly from object, so unlike the bags above they inherit no members
    /// and cannot be passed where a BagBase is expected.
    /// </summary>
    [DataContract]
    public class DragonMedicalConfig
    {
    }

    [DataContract]
    public class Facility
    {
    }

    [DataContract]
    public class LogibecGDEConfig
    {
    }

    [DataContract]
    public class OrderColumnDefinition
    {
    }

    [DataContract]
    public class SummaryJobReference
    {
    }
}
