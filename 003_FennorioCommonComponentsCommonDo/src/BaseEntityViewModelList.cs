/*
 * An observable collection of view models, each wrapping an entity of type T.
 */
using System.Collections.ObjectModel;

namespace Fennorio.CommonComponents.CommonDomain
{
    public class BaseEntityViewModelList<VM, T> : ObservableCollection<VM> where VM : BaseEntityViewModel<T> where T : BaseEntity
    {
    }
}
