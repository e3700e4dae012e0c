/*
 * Contract for reading admin messages page by page, with a matching count over the same search
 * filter.
 */
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using System.Collections.Generic;

namespace Garrivo.Application.BLL.Interfaces
{
    public interface IAdminMessageService
    {
        IEnumerable<AdminMessageViewModel> GetAllMessage(SearchFilter filter);

        int GetMessagesCount(SearchFilter filter);
    }
}
