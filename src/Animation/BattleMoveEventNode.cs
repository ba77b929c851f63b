using Fenratro.Actor;
using Fenratro.Events;

namespace Fenratro.Animation
{
    /// <summary>
    /// Asks the battle to move the actor (toward its target or back to where it stood) and turn it.
    /// </summary>
    public class BattleMoveEventNode : EventNode
    {
        public enum MoveTo
        {
            None,
            Target,
            Origin,
        }

        public enum FaceTo
        {
            None,
            Target,
            Origin,
        }

        public MoveTo move;
        public FaceTo face;
        public float moveTime;

        public override void Fire(ActorController actor)
        {
            Game.Event.Send(new BattlMoveEventArgs
            {
                Mover = actor.gameObject,
                MoveTime = moveTime,
                Position = actor.transform.position,
                Move = move,
                Face = face,
            });
        }
    }
}
