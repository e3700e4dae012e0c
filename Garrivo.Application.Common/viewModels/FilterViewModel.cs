/*
 * Pairs a sequence of items with a separately set count.
 */
using System.Collections.Generic;

namespace Garrivo.Application.Common.viewModels
{
    public class FilterViewModel<TEntity>
    {
        public IEnumerable<TEntity> Items;
        public int Count;
    }
}
