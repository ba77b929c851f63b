using System.Collections.Generic;
using System.Linq;
using Fenratro.Actor;
using Newtonsoft.Json;

namespace Fenratro.Flow
{
    /// <summary>
    /// Plays clips on the actor of an entity (the player or an NPC id), showing its model. In a
    /// schedule, the next step waits until the clips that do not loop have played.
    /// </summary>
    public class PlayAnimationAction : FlowAction
    {
        public string actorId = GameConfig.Player;
        public List<AnimationClipInfo> animationClipInfos;

        [JsonIgnore]
        public float Duration => animationClipInfos?.Where(x => x != null && !x.Loop).Sum(ActorController.GetLength) ?? 0;

        public override Status GetValue()
        {
            var actor = Game.EntityManager.GetComponent<ActorController>(actorId);
            if (actor == null || animationClipInfos == null)
            {
                Logger.LogError($"播放動作: 找不到角色 {actorId}");
                return Status.Error;
            }
            actor.gameObject.SetActive(true);
            actor.PlayAnimations(animationClipInfos.Where(x => x != null));
            return Status.Success;
        }
    }
}
