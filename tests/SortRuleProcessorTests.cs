/*
 * Calls SortRuleProcessor<User>.GetSortRule directly with a two-entry key map. With no direction
 * it falls back to the first entry, an unknown column with a direction throws
 * NotSupportedException, and a value-type key comes back as an expression typed to that key.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Helpers;
using Xunit;

namespace Garrivo.Tests
{
    public class SortRuleProcessorTests
    {
        private static readonly Dictionary<string, Expression<Func<User, dynamic>>> Keys =
            new Dictionary<string, Expression<Func<User, dynamic>>>
            {
                { "lastName", x => x.LastName },
                { "id", x => x.Id }
            };

        [Fact]
        public void NoDirectionTakesTheFirstKeyWhateverTheColumn()
        {
            var rule = SortRuleProcessor<User>.GetSortRule("no such column", null, Keys);

            Assert.Same(Keys["lastName"], rule);
        }

        [Fact]
        public void UnknownColumnIsRefused()
        {
            Assert.Throws<NotSupportedException>(() => SortRuleProcessor<User>.GetSortRule("no such column", true, Keys));
        }

        [Fact]
        public void ValueTypeKeyComesBackTypedToTheKey()
        {
            var rule = SortRuleProcessor<User>.GetSortRule("id", false, Keys);

            // The map holds x => x.Id as Func<User, dynamic>, so a Func<User, int> result means a
            // different expression was returned.
            Assert.Equal(typeof(Func<User, int>), rule.Type);
            Assert.Equal(7, ((Func<User, int>)rule.Compile())(new User { Id = 7 }));
        }
    }
}
