using System;
using System.Collections.Generic;
using Fenratro.Resource;

namespace Fenratro.Data
{
    /// <summary>
    /// The data tables: each row type T is read from AssetBundles/T.txt through the resource
    /// provider on first use.
    /// </summary>
    public class DataProvider : IDataProvider
    {
        private readonly IResourceProvider resource;

        public DataProvider(IResourceProvider resource)
        {
            this.resource = resource;
        }

        public T Get<T>(string id) where T : Item
        { throw new NotImplementedException(); }

        public Dictionary<string, T> Get<T>() where T : Item
        { throw new NotImplementedException(); }
    }
}
