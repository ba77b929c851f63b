/*
 * Loads a scene from the path Scenes/<name>/<name>.unity, but only when resources come from asset
 * bundles. In every case it then marks itself done.
 */
using System.Threading.Tasks;
using UnityEngine;

namespace Fenratro.Creator
{
    public class SceneCreateInfo : CreateInfo
    {
        private readonly string sceneName;

        public SceneCreateInfo(string sceneName)
        {
            this.sceneName = sceneName;
        }

        public override async Task CreateModel()
        {
            if (!GameConfig.IsResourcesLoadFromAssetBundle)
            {
            }
            else
            {
                await Game.Resource.LoadSceneAsync($"Scenes/{sceneName}/{sceneName}" + ".unity");
            }

            this.isDone = true;
        }
    }
}
