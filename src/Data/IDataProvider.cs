/*
 * Reads table rows by type, either one row by id or the whole id-keyed table.
 */
using System.Collections.Generic;

namespace Fenratro.Data
{
    public interface IDataProvider
    {
        T Get<T>(string id) where T : Item;
        Dictionary<string, T> Get<T>() where T : Item;
    }
}
