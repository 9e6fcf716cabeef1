// Stand-in for the small guard-clause helper package that NuGet does not serve here; it holds only
// the member that the library calls.
namespace Configuration {
    using System;
    using System.Linq.Expressions;

    internal static class Guard {
        public static readonly Clauses Against = new Clauses();

        public class Clauses {
            public void Null<T>(Expression<Func<T>> argument) {
                if (argument.Compile()() == null) {
                    throw new ArgumentNullException(((MemberExpression)argument.Body).Member.Name);
                }
            }
        }
    }
}
