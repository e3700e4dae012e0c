/*
 * Contract for listing, fetching, creating, updating and deleting franchisees. A count over the
 * same search filter supports paging, and the base info and statuses come back as untyped objects.
 */
using Garrivo.Application.Common.Filters;
using Garrivo.Application.Common.viewModels;
using System.Collections.Generic;

namespace Garrivo.Application.BLL.Interfaces
{
    public interface IFranchiseeService
    {
        /// <summary>
        /// Returns plain objects rather than view models, so callers see only the shape the
        /// implementation builds.
        /// </summary>
        IEnumerable<object> GetBaseFranchiseesInfo();

        IEnumerable<FranchiseViewModel> GetAllFranchises(SearchFilter filter);

        FranchiseViewModel GetFranchise(int id);

        int GetFranchiseesCount(SearchFilter filter);

        IEnumerable<object> GetFranchiseeStatuses();
        void UpdateFranchisee(int id, FranchiseViewModel model);
        void AddFranchisee(FranchiseViewModel model);
        void DeleteFranchisee(int id);
    }
}
