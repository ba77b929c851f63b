using System;
using System.Collections.Generic;
using Fenratro.Resource;
using UnityEngine;

namespace Fenratro.Data
{
    /// <summary>
    /// The data tables: each row type T is read from AssetBundles/T.txt through the resource
    /// provider on first use, then each row that is an IAfterItemParse gets OnAfterItemParse. A
    /// missing table logs an error and stays empty.
    /// </summary>
    public class DataProvider : IDataProvider
    {
        private readonly IResourceProvider resource;
        private readonly Dictionary<Type, object> tables = new Dictionary<Type, object>();

        public DataProvider(IResourceProvider resource)
        {
            this.resource = resource;
        }

        public T Get<T>(string id) where T : Item
        {
            if (id == null)
                return null;
            return Get<T>().TryGetValue(id, out T item) ? item : null;
        }

        public Dictionary<string, T> Get<T>() where T : Item
        {
            if (tables.TryGetValue(typeof(T), out object table))
                return (Dictionary<string, T>)table;

            var rows = new Dictionary<string, T>();
            tables[typeof(T)] = rows;
            string file = typeof(T).Name + ".txt";
            TextAsset asset = resource.Load<TextAsset>(file);
            if (asset == null)
            {
                Logger.LogError($"{file} not found");
                return rows;
            }
            foreach (T row in TableReader.Read<T>(asset.text))
                rows[row.Id] = row;
            ItemLinks.Resolve(rows.Values, this);
            foreach (T row in rows.Values)
                (row as IAfterItemParse)?.OnAfterItemParse(resource, this);
            return rows;
        }
    }
}
