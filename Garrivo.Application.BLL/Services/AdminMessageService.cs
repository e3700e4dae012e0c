/*
 * Serves admin messages as view models. A filter helper built over the message repository applies
 * the search filter, and the same filter drives both the list of results and the total count.
 */
using Garrivo.Application.BLL.Helpers;
using Garrivo.Application.BLL.Interfaces;
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using Garrivo.Application.DAL.Entities.Entities;
using Garrivo.Application.DAL.Entities.Interfaces.IRepository;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Garrivo.Application.BLL.Services
{
    public class AdminMessageService : IAdminMessageService
    {
        private readonly IAdminMessageRepository _messageRepository;
        private readonly EntityQueryFilterHelper<AdminMessage, SearchFilter> _filterHelper;

        public AdminMessageService(IAdminMessageRepository messageRepository)
        {
            _messageRepository = messageRepository;
            // The helper is created per service instance over the injected repository, so listing
            // and counting query through the same repository.
            _filterHelper = new EntityQueryFilterHelper<AdminMessage, SearchFilter>(_messageRepository);
        }

        public IEnumerable<AdminMessageViewModel> GetAllMessage(SearchFilter filter)
        {
            var messagesQueryable = _filterHelper.FilterData(filter);

            // Include loads each message's Franchisee in the same query. ToList runs the query
            // before mapping, because Entity Framework cannot translate a C# method like
            // MapToViewModel into SQL.
            var messages = messagesQueryable
                .Include(x => x.Franchisee)
                .ToList()
                .Select(MapToViewModel)
                .ToList();

            return messages;
        }

        public int GetMessagesCount(SearchFilter filter)
        {
            return _filterHelper.GetCount(filter);
        }

        private AdminMessageViewModel MapToViewModel(AdminMessage entity)
        {
            return new AdminMessageViewModel
            {
                Id = entity.Id,
                Message = entity.Message,
                WasRead = entity.WasRead,
                Modified = entity.Modified,
                FranchiseeID = entity.FranchiseeID,
                UserID = entity.UserID,
            };
        }
    }
}
