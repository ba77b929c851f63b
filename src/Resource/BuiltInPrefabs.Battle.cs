/*
 * Builds the two battle prefabs that the BuiltInPrefabs table lists: the battle state machine and
 * the battle manager. The machine gets one state per battle phase. FINISHED transitions chain the
 * phases in a fixed order, and global events jump straight to a state from whichever state is
 * current. The manager prefab parents a Grid child and a Units child and wires their components
 * into the manager's two generator fields.
 */
using Fenratro.Battle;
using Fenratro.FSM.Battle;
using UnityEngine;

namespace Fenratro.Resource
{
    public static partial class BuiltInPrefabs
    {
        /// <summary>
        /// The battle machine with its states and their events, started at WaitBattle.
        /// </summary>
        private static GameObject BuildBattleStateMachine()
        {
            GameObject prefab = GameObject.CreatePrefab("BattleStateMachine");
            var fsm = prefab.AddComponent<BattleStateMachine>();
            // Each AddState result is kept so the transitions below refer to the same state
            // instance; AIAction, OnEvent and EndBattle are created inline because only a global
            // event leads to them.
            var waitBattle = fsm.AddState<WaitBattle>();
            var initBattle = fsm.AddState<InitBattle>();
            var beginBattle = fsm.AddState<BeginBattle>();
            var beginTurn = fsm.AddState<BeginTurn>();
            var beginUnit = fsm.AddState<BeginUnit>();
            var waitInput = fsm.AddState<WaitInput>();
            var unitMove = fsm.AddState<UnitMove>();
            var abilityRange = fsm.AddState<UnitAbilityRange>();
            var playAbility = fsm.AddState<PlayAbility>();
            var endUnit = fsm.AddState<EndUnit>();
            var endTurn = fsm.AddState<EndTurn>();

            // FINISHED runs wait, init, begin battle, begin turn, then begin unit; a move or an
            // ability range returns to WaitInput, a played ability ends the unit, and EndUnit
            // starts the next unit.
            fsm.AddTransition(waitBattle, BattleStateMachine.FINISHED, initBattle);
            fsm.AddTransition(initBattle, BattleStateMachine.FINISHED, beginBattle);
            fsm.AddTransition(beginBattle, BattleStateMachine.FINISHED, beginTurn);
            fsm.AddTransition(beginTurn, BattleStateMachine.FINISHED, beginUnit);
            fsm.AddTransition(unitMove, BattleStateMachine.FINISHED, waitInput);
            fsm.AddTransition(abilityRange, BattleStateMachine.FINISHED, waitInput);
            fsm.AddTransition(playAbility, BattleStateMachine.FINISHED, endUnit);
            fsm.AddTransition(endUnit, BattleStateMachine.FINISHED, beginUnit);
            fsm.AddTransition(endTurn, BattleStateMachine.FINISHED, beginTurn);

            // BeginUnit and WaitInput have no FINISHED transition, so they leave only through
            // these global events; HUMAN and WAITINPUT both lead to WaitInput.
            fsm.AddGlobalTransition(BattleStateMachine.BEGINBATTLE, beginBattle);
            fsm.AddGlobalTransition(BattleStateMachine.BEGINTURN, beginTurn);
            fsm.AddGlobalTransition(BattleStateMachine.BEGINUNIT, beginUnit);
            fsm.AddGlobalTransition(BattleStateMachine.HUMAN, waitInput);
            fsm.AddGlobalTransition(BattleStateMachine.WAITINPUT, waitInput);
            fsm.AddGlobalTransition(BattleStateMachine.AI, fsm.AddState<AIAction>());
            fsm.AddGlobalTransition(BattleStateMachine.MOVE, unitMove);
            fsm.AddGlobalTransition(BattleStateMachine.ABILITYRANGE, abilityRange);
            fsm.AddGlobalTransition(BattleStateMachine.PLAYABILITY, playAbility);
            fsm.AddGlobalTransition(BattleStateMachine.ENDUNIT, endUnit);
            fsm.AddGlobalTransition(BattleStateMachine.ENDTURN, endTurn);
            fsm.AddGlobalTransition(BattleStateMachine.ONEVENT, fsm.AddState<OnEvent>());
            fsm.AddGlobalTransition(BattleStateMachine.ENDBATTLE, fsm.AddState<EndBattle>());

            // The start state is set and the machine started only after every state and transition
            // is registered.
            fsm.SetStartState(waitBattle);
            fsm.StartMachine();
            return prefab;
        }

        /// <summary>
        /// The battle manager with its grid and units beneath it.
        /// </summary>
        private static GameObject BuildBattleManager()
        {
            GameObject prefab = GameObject.CreatePrefab("WuxiaBattleManager");
            var grid = new GameObject("Grid");
            // The false argument keeps the child's local transform, so the Grid and Units children
            // sit at the prefab's origin.
            grid.transform.SetParent(prefab.transform, false);
            var units = new GameObject("Units");
            units.transform.SetParent(prefab.transform, false);
            // Each generator component lives on its own child, and the manager reaches it only
            // through these fields.
            var manager = prefab.AddComponent<WuxiaBattleManager>();
            manager.GridGenerator = grid.AddComponent<WuxiaBattleGrid>();
            manager.UnitGenerator = units.AddComponent<WuxiaBattleUnit>();
            return prefab;
        }
    }
}
