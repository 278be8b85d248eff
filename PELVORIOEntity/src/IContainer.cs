/*
 * Declares what holds items: callers can list its items or add one.
 */
using System.Collections.Generic;


namespace PELVORIO.Entity
{
    public interface IContainer
    {
        ICollection<Item> GetItems();
        void Add(Item item);
    }
}
