/*
 * GetValue matches each live entity to its data row by Tag equal to the row's Id, with one pass
 * over NPCs and one over event cubes. Each pass runs only when its GameConfig flag is set. IsShown
 * picks an NPC's behaviour, Remove tears an entity down, and Resume restarts its state machine and
 * schedulers. NPCs built in this pass are not resumed here: they resume on the world creator's
 * next Completed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artemis;
using Fenratro.Data;
using Fenratro.Features;
using Fenratro.Utility;

namespace Fenratro.Flow
{
    /// <summary>
    /// Brings the NPCs and event cubes in line with their create conditions, which a cinematic or
    /// an event may have changed: an NPC whose first true behaviour differs is built again, one
    /// with none is removed, and the NPCs resume; event cubes appear or go likewise.
    /// </summary>
    public class SortOutNpcAndEventCubeAction : FlowAction
    {
        public override Status GetValue()
        {
            var entities = Game.EntityManager;
            // Holds only the NPCs created in this call, so that they can be resumed later.
            var created = new List<Entity>();
            if (GameConfig.IsLoadNpc)
            {
                // ToList gives a List for Find, taken before any NPC is removed or created in the
                // loop.
                var npcs = entities.GetEntities(EntityType.NPC).ToList();
                foreach (Npc npc in Game.Data.Get<Npc>().Values)
                {
                    // The first listed id that IsShown accepts wins: with ids a and b, a false
                    // condition on a and a true one on b chooses b. A null list or no shown id
                    // leaves behaviour null.
                    string behaviourId = npc.BehaviourId?.FirstOrDefault(IsShown);
                    CharacterBehaviourData behaviour = behaviourId == null ? null : Game.GameData.Behaviour[behaviourId];
                    Entity entity = npcs.Find(e => e.Tag == npc.Id);
                    // The behaviours are compared by reference. An NPC whose component holds
                    // another behaviour, or has no NpcComponent while a behaviour is chosen, is
                    // torn down.
                    if (entity != null && entity.GetComponent<NpcComponent>()?.Behaviour != behaviour)
                    {
                        Remove(entity);
                        entity = null;
                    }

                    // A torn-down NPC is rebuilt here with the new behaviour. An unchanged one
                    // resumes at once, and one with no behaviour and no entity stays absent.
                    if (entity == null && behaviour != null)
                        created.Add(entities.CreateEntity(EntityType.NPC, npc.Id, npc, behaviourId));
                    else if (entity != null)
                        Resume(entity);
                }
            }

            if (GameConfig.IsLoadEventCube)
            {
                var cubes = entities.GetEntities(EntityType.EVENTCUBE).ToList();
                foreach (EventCube cube in Game.Data.Get<EventCube>().Values)
                {
                    // A cube with no create condition is always shown.
                    bool shown = cube.CreateCondition == null || cube.CreateCondition.GetValue<bool>();
                    Entity entity = cubes.Find(e => e.Tag == cube.Id);
                    // Cubes are never rebuilt or resumed: only whether they exist changes.
                    if (entity != null && !shown)
                        Remove(entity);
                    else if (entity == null && shown)
                        entities.CreateEntity(EntityType.EVENTCUBE, cube.Id, cube);
                }
            }

            // New NPCs resume once the world creator has built them.
            if (created.Count > 0)
            {
                // The handler is declared as null first so the lambda can refer to itself.
                // Unsubscribing inside it makes it run only once.
                Action resume = null;
                resume = () =>
                {
                    Game.WorldCreator.Completed -= resume;
                    created.ForEach(Resume);
                };
                Game.WorldCreator.Completed += resume;
            }
            return Status.Success;
        }

        private static bool IsShown(string behaviourId)
        {
            var behaviour = Game.GameData.Behaviour[behaviourId];
            // A missing behaviour row counts as not shown.
            return behaviour != null && (behaviour.CreateCondition == null || behaviour.CreateCondition.GetValue<bool>());
        }

        private static void Resume(Entity entity)
        {
            var fsm = entity.GetComponent<NPCStateMachine>();
            if (fsm != null)
                fsm.IsPause = false;
            foreach (var scheduler in entity.GetComponents<NpcSchedulerComponent>())
            {
                // A running scheduler resumes, and a stopped one that is not complete executes. A
                // complete one is left alone.
                if (scheduler.IsRunning)
                    scheduler.Resume();
                else if (!scheduler.IsComplete())
                    scheduler.Execute();
            }
        }

        /// <summary>
        /// As Loading does: schedules stop, the state machine and model go back to the pool.
        /// </summary>
        private static void Remove(Entity entity)
        {
            // Schedules stop before the objects go back to the pool and the entity is deleted.
            foreach (var scheduler in entity.GetComponents<SchedulerComponent>())
                scheduler.Stop();
            var fsm = entity.GetComponent<NPCStateMachine>();
            if (fsm != null)
                Game.WorldPool.ReturnObjectToPool(fsm.gameObject);
            var model = entity.GetComponent<ObjectComponent>()?.Model;
            if (model != null)
                Game.WorldPool.ReturnObjectToPool(model);
            Game.EntityManager.DeleteEntity(entity);
        }
    }
}
