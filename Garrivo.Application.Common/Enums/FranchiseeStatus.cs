/*
 * Lists the statuses a franchisee record can hold.
 */
namespace Garrivo.Application.Common.Enums
{
    public enum FranchiseeStatus
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no named status.
        /// </summary>
        Active = 1,
        Suspended = 2,
        Paused = 3
    }
}
