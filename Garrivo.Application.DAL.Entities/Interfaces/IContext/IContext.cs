namespace Garrivo.Application.DAL.Entities.Interfaces.IContext
{
    /// <summary>
    /// Unlike IGarrivoContext, SaveChanges here returns no count of written rows.
    /// </summary>
    public interface IContext
    {
        void SaveChanges();
    }
}
