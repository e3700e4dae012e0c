/*
 * Lists user roles; numbering starts at 1, leaving 0 unnamed.
 */
namespace Garrivo.Application.Common.enums
{
    public enum UserType
    {
        Admin = 1,
        Owner = 2,
        Manager = 3,
        Operator = 4
    }
}
