/*
 * Table rows that implement this get a call after their table loads and its links are resolved.
 */
using Fenratro.Resource;

namespace Fenratro.Data
{
    public interface IAfterItemParse
    {
        void OnAfterItemParse(IResourceProvider res, IDataProvider data);
    }
}
