/*
 * Declares the store operations a repository offers for one record type derived from Base.
 */
using System.Collections.Generic;

namespace EMS.Repository
{
    public interface FirestoreInterface<T> where T : Base
    {
        T Add(T record);

        bool Update(T record);

        bool Delete(T record);

        T Get(T record);

        List<T> GetAll();

        List<T> GetUserWhereTitle(string title);
    }
}
