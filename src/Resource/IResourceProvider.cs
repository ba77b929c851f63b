/*
 * Loads assets and scenes by path, synchronously or as tasks; ResourceProvider implements it.
 */
using System.Threading.Tasks;
using UnityEngine;

namespace Fenratro.Resource
{
    public interface IResourceProvider
    {
        T Load<T>(string path) where T : Object;
        Task<T> LoadAsync<T>(string path) where T : Object;
        Task LoadSceneAsync(string path);
    }
}
