// Stand-in for the Microsoft.AspNet.Identity.Core package, which is not served here: the user
// shape that the entities implement.
namespace Microsoft.AspNet.Identity
{
    public interface IUser<out TKey>
    {
        TKey Id { get; }
        string UserName { get; set; }
    }
}
