/*
 * Runs a battle as a state machine, together with its closing state. BattleStateMachine finds or
 * instantiates the battle manager, opens the battle UI once and wires turn and unit events into
 * it. It turns mouse or cursor positions into grid cells and forwards hover and click changes to
 * whichever BattleState is enabled, and it rebroadcasts turn, selected-unit and battle-timing
 * changes as C# events. EndBattle broadcasts the EndBattle timing and shows the win or lose
 * screen; on a win it rolls extra item, skill and mantra rewards whose odds grow with a level
 * parsed from the player's portrait id. Its finish step clears the manager's InBattle flag,
 * unhooks mouse input and hands control back to the main machine through an event or a cinematic.
 */
using System;
using System.Collections.Generic;
using BehaviourMachine;
using Fenratro.Battle;
using Fenratro.Data;
using Fenratro.Flow;
using Fenratro.Controller;
using Fenratro.UI;
using Fenratro.Utility;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fenratro.FSM.Battle
{
    public class BattleStateMachine : GameStateMachine
    {
        #region Variable

        /// <summary>
        /// Transition names used with SendEvent. Win sends ENDBATTLE, and UnitMove sends
        /// "ENDBATTLE" and "FINISHED" as string literals, so renaming one of these means changing
        /// those literals too.
        /// </summary>
        public const string HUMAN = "HUMAN";
        public const string AI = "AI";
        public const string MOVE = "MOVE";
        public const string ABILITYRANGE = "ABILITYRANGE";
        public const string PLAYABILITY = "PLAYABILITY";
        public const string CANAEL = "CANAEL";
        public const string BEGINBATTLE = "BEGINBATTLE";
        public const string ENDBATTLE = "ENDBATTLE";
        public const string BEGINTURN = "BEGINTURN";
        public const string ENDTURN = "ENDTURN";
        public const string BEGINUNIT = "BEGINUNIT";
        public const string ENDUNIT = "ENDUNIT";
        public const string ONEVENT = "ONEVENT";
        public const string WAITINPUT = "WAITINPUT";

        public event System.Action<BattleEventToggleTime> BattleEvent;

        public event Action<int> TurnChange;

        public event Action<WuxiaUnit> UnitChange;

        /// <summary>
        /// When this is null, the start methods fill it from the scene or from the
        /// GameConfig.BattleManager prefab. The pass-through properties below dereference it
        /// without a check and throw while it is null; only NumberOfFaction guards it and returns
        /// 0.
        /// </summary>
        public WuxiaBattleManager BattleManager;
        internal bool NextUnit;
        /// <summary>
        /// StartBattle clears this. When it is true, EndBattle stops right after broadcasting its
        /// timing, and the result screen is not shown from there.
        /// </summary>
        public bool OnEvent = false;
        #endregion

        #region Properties
        internal InputManager InputManager => Game.Input;
		public WuxiaCell SelectedCell { get; private set; } = null;

		internal List<WuxiaCell> SelectedUnitWalkPath = null;

		public int NumberOfPlayers => 4;

        public int NumberOfFaction => BattleManager == null ? 0 : BattleManager.UnitGenerator.NumberOfFaction;

        /// <summary>
        /// The setter fires TurnChange on every assignment, even when the value is unchanged.
        /// SetupEventsForUI feeds each value to the round display.
        /// </summary>
        public int Turn
        {
            get => _turn;
            set
            {
                _turn = value;
                TurnChange?.Invoke(value);
            }
        }

        public Faction CurrentFaction { get; internal set; }

        public Dictionary<string, WuxiaCell> WuxiaCells => BattleManager.GridGenerator.HexInfoList;

        public List<WuxiaUnit> WuxiaUnits => BattleManager.UnitGenerator.WuxiaUnits;

        public List<WuxiaUnit> this[Faction faction] => BattleManager.UnitGenerator[faction];

        public WuxiaBattleUnit UnitGenerator => BattleManager.UnitGenerator;

        public WuxiaBattleWinLose WinLose => BattleManager.BattleWinLose;

        /// <summary>
        /// This is null when the enabled state is not a BattleState, which is why each forward
        /// below uses ?.
        /// </summary>
        public BattleState CurrentState => enabledState as BattleState;

        public UIBattle UI { get; private set; }

        #endregion


        /// <summary>
        /// UnitChange fires only on an actual change, including a change to null. A non-null unit
        /// becomes the GameListener target before listeners run.
        /// </summary>
        internal WuxiaUnit NowSelectedUnit
        {
            get => _currentUnit;
            set
            {
                if (_currentUnit != value)
                {
                    _currentUnit = value;
                    if (_currentUnit != null)
                        Game.GameListener.target = _currentUnit.transform;
                    UnitChange?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// States set this just before broadcasting the timing; EndBattle sets it to EndBattle and
        /// then calls OnBattleEvent, so listeners can read it.
        /// </summary>
        public BattleEventToggleTime Time { get; set; }

        private WuxiaUnit _currentUnit;
        private int _turn;


        public void SendBillborard(BillborardArg arg) => UI.SendBillborard(arg);

        public class AnimationAttackEventArgs : EventArgs
        {
            public bool IsLast = false;
        }


        /// <summary>
        /// Hover path for mouse input. Moving off the grid keeps the previous cell selected. A new
        /// cell triggers OnCellDeselected on the old cell first and then OnCellSelected, so the
        /// state clears the old cell's marks before marking the new one.
        /// </summary>
        internal void OnMouseMove(float x, float y)
        {
            // Mouse movement is ignored while the input manager reports joystick input.
            if (InputManager.CurrentInputType == InputType.Joystick)
                return;

            var cell = _rayCastWuxiaCell(x, y);

            if (cell == null)
                return;

            if (SelectedCell != cell)
            {
                if (SelectedCell != null)
                    CurrentState?.OnCellDeselected(SelectedCell);

                SelectedCell = cell;
                CurrentState?.OnCellSelected(cell);
            }
        }

        /// <summary>
        /// Follows the same deselect-then-select order as OnMouseMove, but for a cell handed in
        /// directly instead of one found by ray cast.
        /// </summary>
        internal void OnCursorSelected(WuxiaCell c)
        {
            if (c == null)
                return;

            if (SelectedCell != c)
            {
                if (SelectedCell != null)
                    CurrentState?.OnCellDeselected(SelectedCell);

                SelectedCell = c;
                CurrentState?.OnCellSelected(c);
            }
        }

        /// <summary>
        /// With no cell selected, the cell under the pointer is ray cast and stored without an
        /// OnCellSelected call, then clicked. Once a cell is selected, the click goes to that cell
        /// and no new ray cast is made.
        /// </summary>
        internal void OnMouseDown(float x, float y, PointerEventData.InputButton btn)
        {
            if (SelectedCell == null)
            {
                WuxiaCell cell = _rayCastWuxiaCell(x, y);
                if (cell == null)
                    return;

                SelectedCell = cell;

                CurrentState?.OnCellClicked(cell, btn);
            }
            else
            {
                CurrentState?.OnCellClicked(SelectedCell, btn);
            }
        }

        /// <summary>
        /// Casts from the main camera through UnityEngine.Input.mousePosition, at any distance,
        /// against the Grid layer only. A miss yields null, and so does a hit object that has no
        /// WuxiaCell component.
        /// </summary>
        private WuxiaCell _rayCastWuxiaCell(float x, float y)
        {
            Ray ray = Game.MainCamera.Camera.ScreenPointToRay(UnityEngine.Input.mousePosition);

            if (Physics.Raycast(
                ray, out RaycastHit hit,
                float.PositiveInfinity,                // max distance
                LayerMask.GetMask("Grid")))    // layer
            {
                return hit.transform.GetComponent<WuxiaCell>();
            }
            return null;
        }

        /// <summary>
        /// Forwards the sender, cast as a WuxiaUnit (null when it is another type), together with
        /// the death flag to the unit generator.
        /// </summary>
        internal void OnUnitDestroyed(object sender, UnitDestoryArgs e)
        {
            UnitGenerator.OnUnitDestory(sender as WuxiaUnit, e.isDead);
        }

        public void OnBattleEvent(BattleEventToggleTime time)
        {
            BattleEvent?.Invoke(time);
        }

        /// <summary>
        /// When true, Unity's Start call begins an editor session that has no battle id. Otherwise
        /// a battle starts only through StartBattle.
        /// </summary>
        public bool IsEditor = false;
         //開始戰鬥

        public void Start()
        {
            if (IsEditor)
            {
                StartBattleEditor();
            }
        }

        /// <summary>
        /// Uses the existing BattleManager, otherwise one already in the scene, otherwise an
        /// instance of the configured prefab. FINISHED is sent with IsEditor set even when the
        /// prefab cannot be loaded, so the machine advances with BattleManager still null.
        /// </summary>
        private void StartBattleEditor()
        {
            InitBattleEventArgs arg = new InitBattleEventArgs
            {
                IsEditor = true
            };

            if (BattleManager == null)
            {
                BattleManager = FindObjectOfType<WuxiaBattleManager>();
                if (BattleManager == null)
                {
                    var prefab = Game.Resource.Load<GameObject>(GameConfig.BattleManager);
                    if (prefab == null)
                    {
                        Logger.LogError($"找不到路徑: {GameConfig.BattleManager} 的prefab");
                        SendEvent(FINISHED, arg);
                        return;
                    }
                    
                    var go = prefab.Instantiate();
                    BattleManager = go.GetComponent<WuxiaBattleManager>();
                }
            }

            SendEvent(FINISHED, arg);
        }

        /// <summary>
        /// Creates the manager from the prefab when it is missing, and sends FINISHED even if
        /// loading fails. The UI is opened, initialised and set to loading only while UI is null,
        /// so the UI handlers are attached once even if StartBattle runs again on this machine.
        /// OnEvent is reset before FINISHED carries the battle id on.
        /// </summary>
        public void StartBattle(string battleID)
        {
            InitBattleEventArgs arg = new InitBattleEventArgs
            {
                BattleID = battleID
            };

            if (BattleManager == null)
            {
                var prefab = Game.Resource.Load<GameObject>(GameConfig.BattleManager);
                if (prefab == null)
                {
                    Logger.LogError($"找不到路徑: {GameConfig.BattleManager} 的prefab");
                    SendEvent(FINISHED, arg);
                    return;
                }

                var go = prefab.Instantiate();
                BattleManager = go.GetComponent<WuxiaBattleManager>();
            }

            if (UI == null)
            {
                UI = Game.UI.Open<UIBattle>();
                UI.Initialize(this);
                UI.ShowLoading();
                SetupEventsForUI();
            }
            
            OnEvent = false;
            SendEvent(FINISHED, arg);
        }

        /// <summary>
        /// Pushes turn numbers to the round display, and unit add, remove and update notifications
        /// to the billboard, using the BattleManager present at the time of the call.
        /// </summary>
        private void SetupEventsForUI()
        {
            this.TurnChange += round => UI.battle_round.UpdateRound(round);
            this.BattleManager.UnitGenerator.UnitAdd += UI.billborard.AddUnit;
            this.BattleManager.UnitGenerator.UnitRemove += UI.billborard.RemoveUnit;
            this.BattleManager.UnitGenerator.UpdateUnit += UI.billborard.UpdateUnit;
        }

        /// <summary>
        /// Destroys the manager immediately along with this machine. The battle UI is closed only
        /// if StartBattle opened it on this machine.
        /// </summary>
        public override void OnDestroy()
        {
            if (BattleManager?.gameObject != null)
                DestroyImmediate(BattleManager.gameObject);

            if(UI != null)
            {
                Game.UI.Close<UIBattle>();
            }
        }

        /// <summary>
        /// Sets the result to Win before sending ENDBATTLE, so whatever reads WinLose.Type after
        /// the transition sees a win.
        /// </summary>
        [Button]
        public void Win()
        {
            WinLose.Type = WinLoseType.Win;
            SendEvent(ENDBATTLE);
        }
        #region Test




        List<WuxiaCell> markedCells = new List<WuxiaCell>();
        /// <summary>
        /// Clears earlier marks, then marks up to three neighbours of SelectedCell in directions
        /// dir, dir+1 and dir+2, wrapping past 5. For example, dir 4 gives 4, 5 and 0 (6 % 6).
        /// Directions with no neighbour are skipped.
        /// </summary>
        [Button]
        public void TestNor()
        {
            foreach (var c in markedCells)
            {
                c.UnMark();
            }

            for (int i = dir; i <= dir + 2; i++)
            {
                int d = i > 5 ? i % 6 : i;

                var c = BattleManager.GridGenerator.GetNeighborByDir(SelectedCell, d);
                if (c != null)
                {
                    c.Mark(CellMarkType.AbilityRange);
                    markedCells.Add(c);
                }
            }

        }

        /// <summary>
        /// First of the three directions TestNor marks; any non-negative value wraps into 0 to 5.
        /// </summary>
        public int dir = 0;

        #endregion
    }
}

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// Passed with ENDBATTLE to end a battle without a result. EndBattle resets the win/lose type
    /// to None, so OnBattleFinish plays MovieId, or returns to the main menu when ReturnMainMenu is
    /// set.
    /// </summary>
    public class EndBattleEventArgs: EventArgs
    {
        public string MovieId;
        public bool ReturnMainMenu = false;
    }

    public class EndBattle : BattleState
    {
        string movie_id = string.Empty;
        bool returnMainMenu = false;

        /// <summary>
        /// Order matters here. Time and the EndBattle broadcast come first, so OnEvent is read only
        /// after every listener has run, and end-battle args are applied only after that check.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            fsm.Time = BattleEventToggleTime.EndBattle;
            fsm.OnBattleEvent(BattleEventToggleTime.EndBattle);
            if (fsm.OnEvent)
                return;
            // Args of this type override any earlier result, so ShowWinLose goes straight to
            // OnBattleFinish.
            if(fsm.eventArgs is EndBattleEventArgs args)
            {
                movie_id = args.MovieId;
                returnMainMenu = args.ReturnMainMenu;
                fsm.WinLose.Type = WinLoseType.None;
            }

            ShowWinLose();
        }

        /// <summary>
        /// Collects every Props id for the random drop, then branches on the result. None finishes
        /// at once, while Win and Lose open the result screen with OnBattleFinish as its callback;
        /// only Win grants rewards.
        /// </summary>
        protected void ShowWinLose()
        {
            var props = Game.Data.Get<Props>();
            List<string> propsIds = new List<string>();
            foreach(KeyValuePair<string, Props> e in props)
                propsIds.Add(e.Key);

            switch (fsm.WinLose.Type)
            {
                case WinLoseType.None:
                    Debug.Log("尚無勝負，或是企劃直接結束戰鬥");
                    OnBattleFinish();
                    break;
                case WinLoseType.Win:
                    Debug.Log("戰鬥" + fsm.WinLose.Type);
                    //戰鬥勝利
                    fsm.UI.SetWinLose(fsm.WinLose.Type, OnBattleFinish, fsm.BattleManager.BattleArea.DropProps);
                    // The area's drops are handed to the result screen above and added here.
                    fsm.BattleManager.BattleArea.AddDropProps();
                    //mod 戰鬥後獲得道具
                    var iconLevel = Convert.ToInt32(Game.GameData.Exterior[GameConfig.Player].Protrait.Split('_')[1]);//圖示等級
                    // The level is the second '_'-separated part of the player's portrait id, and
                    // a missing part or a non-number throws. (level-1)² is integer math before the
                    // division by 25f: level 1 gives 0, level 3 gives 4/25 = 0.16, and level 6
                    // gives 1.0.
                    var dropChance = ((iconLevel - 1) * (iconLevel - 1)) / 25f;
                    if (UnityEngine.Random.Range(0f, 1f) < dropChance)
                    {
                        // Any Props id can be drawn. Ids containing it5 or it7 grant 1 to level
                        // pieces, because the int Range's max is exclusive (level 3 gives 1 to 3);
                        // every other id grants one.
                        var randitem = propsIds.Random();
                        int value = 1;
                        if (randitem.Contains("it5") || randitem.Contains("it7"))
                        {
                            value = UnityEngine.Random.Range(1, iconLevel + 1);
                        }
                        else
                        {
                            value = 1;
                        }

                        new RewardProps()
                        {
                            propsId = randitem,
                            method = Method.Add,
                            value = value,
                        }.GetValue();
                    }
                    // Both run on every win. Each one filters by battle area id for its skill and
                    // mantra rolls.
                    mod_RewardsRandomBattle();
                    mod_RewardsShilian();

                    break;

                case WinLoseType.Lose:
                    // A loss grants nothing; the screen's callback still runs OnBattleFinish.
                    Debug.Log("戰鬥" + fsm.WinLose.Type);
                    //敗北
                    fsm.UI.SetWinLose(fsm.WinLose.Type, OnBattleFinish);
                    break;

            }
        }

        /// <summary>
        /// Shared end step for all three results. InBattle is cleared first because
        /// InBattle.OnDisable keeps the battle objects alive while it is true. Removing the touch
        /// handlers stops mouse input from reaching this machine.
        /// </summary>
        private void OnBattleFinish()
        {
            var screen = Game.UI.Open<UIBlackScreen>();
            if (screen != null)
                screen.DoFade(false, 0f, null);

            fsm.BattleManager.InBattle = false;

            Game.UI.Close<UIBattle>();

            // 戰鬥結束時 解除控制視角函數
            Game.UI.TouchController.OnMouseMove -= fsm.OnMouseMove;
            Game.UI.TouchController.OnMouseDown -= fsm.OnMouseDown;

            string cinematicId = null;
            // None plays the movie from EndBattleEventArgs; Win and Lose play the area's after-win
            // or after-lose movie.
            switch (fsm.WinLose.Type)
            {
                case WinLoseType.None:
                    cinematicId = movie_id;
                    break;
                case WinLoseType.Win:
                    cinematicId = fsm.BattleManager.BattleArea.AfterWinMovie;
                    break;

                case WinLoseType.Lose:
                    cinematicId = fsm.BattleManager.BattleArea.AfterLoseMovie;
                    break;
            }

           

            // Player-faction units get OnBattleEnd before control leaves the battle.
            List<WuxiaUnit> units = fsm[Faction.Player];
            foreach(WuxiaUnit u in units)
            {
                u.OnBattleEnd();
            }

            // Returning to the main menu takes priority over any chosen movie.
            if (returnMainMenu)
            {
                Game.FSM.SendEvent("UI_RETURNMENU");
                return;
            }

            // With no movie, BATTLE_END goes to the main machine at once; otherwise the cinematic
            // action runs and BATTLE_END is not sent here.
            if (cinematicId.IsNullOrEmpty())
                Game.FSM.SendEvent("BATTLE_END");
            else
                new RunCinematicAction { cinematicId = cinematicId }.GetValue();
        }

        //mod 隨機戰鬥獲得技能
        public void mod_AddPlayerSkill()
        {

            var iconLevel = Convert.ToInt32(Game.GameData.Exterior[GameConfig.Player].Protrait.Split('_')[1]);//圖示等級
            //技能
            var skill = Game.Data.Get<Skill>();
            // Adds one skill drawn at random from the data ids that contain ma.
            var skillList = new List<string>();
            foreach (var e in skill)
            {
                if (e.Key.Contains("ma"))
                    skillList.Add(e.Key);
            }
            new SetPlayerSkill()
            {
                method = Method.Add,
                value = skillList.Random()
            }.GetValue();
        }

        //mod 隨機戰鬥獲得心法
        public void mod_AddPlayerMantra()
        {

            var iconLevel = Convert.ToInt32(Game.GameData.Exterior[GameConfig.Player].Protrait.Split('_')[1]);//圖示等級
            //心法
            var mantra = Game.Data.Get<Mantra>();
            // Draws a mantra from the ids that contain xinfa but not test.
            var mantraList = new List<string>();
            foreach (var e in mantra)
            {
                if (e.Key.Contains("xinfa") && !(e.Key.Contains("test")))
                    mantraList.Add(e.Key);
            }
            new SetPlayerMantra()
            {
                method = Method.Add,
                value = mantraList.Random()
            }.GetValue();
        }

        //mod 隨機戰鬥增加技能經驗
        public void mod_AddPlayerSkillEXP()
        {

            var iconLevel = Convert.ToInt32(Game.GameData.Exterior[GameConfig.Player].Protrait.Split('_')[1]);//圖示等級

            //技能
            var skill = Game.GameData.Character[GameConfig.Player].Skill;
            // Picks one of the skills the player character already has and adds level to level²
            // EXP: level 3 gives 3 to 9, and level 1 always gives 1.
            var skillList = new List<string>();
            foreach (var e in skill.Values)
                skillList.Add(e.Id);

            new SetPlayerSkillEXP()
            {
                method = Method.Add,
                value = UnityEngine.Random.Range(iconLevel, iconLevel * iconLevel + 1),
                Id = skillList.Random()
            }.GetValue();
        }

        //mod 隨機戰鬥增加心法經驗
        public void mod_AddPlayerMantraEXP()
        {

            var iconLevel = Convert.ToInt32(Game.GameData.Exterior[GameConfig.Player].Protrait.Split('_')[1]);//圖示等級

            //心法
            var mantra = Game.GameData.Character[GameConfig.Player].Mantra;
            // Uses the same EXP range as for skills, applied to one of the player's current
            // mantras.
            var mantraList = new List<string>();
            foreach (var e in mantra.Values)
            {
                mantraList.Add(e.Id);
            }
            new SetPlayerMantraEXP()
            {
                method = Method.Add,
                value = UnityEngine.Random.Range(iconLevel, iconLevel * iconLevel + 1),
                Id = mantraList.Random()
            }.GetValue();

        }

        //mod 率領戰鬥結束後掉寶
        public void mod_RewardsRandomBattle()
        {
            var iconLevel = Convert.ToInt32(Game.GameData.Exterior[GameConfig.Player].Protrait.Split('_')[1]);//圖示等級

            // Applies only to areas whose id contains modRandomBattle_bt_. The four rolls are
            // independent and scale with level²; at level 5 the chances are 50/1000 for a skill,
            // 37.5/1000 for a mantra, 25/1000 for skill EXP and 25/1500 for mantra EXP.
            if (fsm.BattleManager.BattleArea.Id.Contains("modRandomBattle_bt_"))
            {
                if (UnityEngine.Random.Range(0, 1f) < (iconLevel * iconLevel * 2) / 1000f)
                {
                    mod_AddPlayerSkill();
                }
                if (UnityEngine.Random.Range(0, 1f) < (iconLevel * iconLevel * 1.5f) / 1000f)
                {
                    mod_AddPlayerMantra();
                }
                if (UnityEngine.Random.Range(0, 1f) < (iconLevel * iconLevel) / 1000f)
                {
                    mod_AddPlayerSkillEXP();
                }
                if (UnityEngine.Random.Range(0, 1f) < (iconLevel * iconLevel) / 1500f)
                {
                    mod_AddPlayerMantraEXP();
                }
            }
        }

        //mod 試煉戰鬥結束後掉寶
        public void mod_RewardsShilian()
        {
            var iconLevel = Convert.ToInt32(Game.GameData.Exterior[GameConfig.Player].Protrait.Split('_')[1]);//圖示等級

            // Trial areas add the squared trial layer to level². Level 3 at layer 4 gives 25, so
            // the chances are 25/500 = 0.05 for a skill, 25/750 for a mantra or for skill EXP, and
            // 25/1000 for mantra EXP.
            if (fsm.BattleManager.BattleArea.Id.Contains("modShilian_bt_"))
            {
                if (UnityEngine.Random.Range(0, 1f) < (((iconLevel * iconLevel) + ((GameConfig.mod_ShilianLayer * GameConfig.mod_ShilianLayer)))) / 500f)
                {
                    mod_AddPlayerSkill();
                }
                if (UnityEngine.Random.Range(0, 1f) < (((iconLevel * iconLevel) + ((GameConfig.mod_ShilianLayer * GameConfig.mod_ShilianLayer)))) / 750f)
                {
                    mod_AddPlayerMantra();
                }
                if (UnityEngine.Random.Range(0, 1f) < (((iconLevel * iconLevel) + ((GameConfig.mod_ShilianLayer * GameConfig.mod_ShilianLayer)))) / 750f)
                {
                    mod_AddPlayerSkillEXP();
                }
                if (UnityEngine.Random.Range(0, 1f) < (((iconLevel * iconLevel) + ((GameConfig.mod_ShilianLayer * GameConfig.mod_ShilianLayer)))) / 1000f)
                {
                    mod_AddPlayerMantraEXP();
                }
            }

            //mod 試煉獲得心訣
            var props = Game.Data.Get<Props>();
            // This roll sits outside the area check and runs each time mod_RewardsShilian runs. It
            // grants one props id containing it10, it20 or it30 with chance level × layer / 50,
            // for example 3 × 4 / 50 = 0.24.
            var propsIds = new List<string>();
            foreach (KeyValuePair<string, Props> e in props)
            {
                if (e.Key.Contains("it10") || e.Key.Contains("it20") || e.Key.Contains("it30"))
                    propsIds.Add(e.Key);
            }

            if (UnityEngine.Random.Range(0, 1f) < (iconLevel * GameConfig.mod_ShilianLayer) / 50f)
            {

                new RewardProps()
                {
                    propsId = propsIds.Random(),
                    method = Method.Add,
                    value = 1,
                }.GetValue();
            }
        }
    }
}
