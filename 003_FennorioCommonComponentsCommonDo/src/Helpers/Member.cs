using System;
using System.Linq.Expressions;

namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    public static class Member
    {
        /// <summary>
        /// The name of the member an expression reads: Member.Of(() => page.BackAvailable) gives
        /// "BackAvailable".
        /// </summary>
        public static string Of<T>(Expression<Func<T>> expression)
        {
            return ((MemberExpression)expression.Body).Member.Name;
        }
    }
}
