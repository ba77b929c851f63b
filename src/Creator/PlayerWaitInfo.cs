/*
 * Places an existing player transform as a creation step. After a short await it sets the local
 * position and forward, awaits again, then marks itself done. With no transform it only waits
 * before marking done.
 */
using System.Threading.Tasks;
using UnityEngine;

namespace Fenratro.Creator
{
    public class PlayerWaitInfo : CreateInfo
    {
        private Transform model;
        private Vector3 playerPosition;
        private Vector3 playerForward;

        public PlayerWaitInfo(Transform model, Vector3 playerPosition, Vector3 playerForward)
        {
            this.model = model;
            this.playerPosition = playerPosition;
            this.playerForward = playerForward;
        }

        public override async Task CreateModel()
        {
            await 0.1f;
            if (model != null)
            {
                model.transform.localPosition = playerPosition;
                model.transform.forward = playerForward;
                await 0.1f;
            }

            this.isDone = true;
        }
    }
}
