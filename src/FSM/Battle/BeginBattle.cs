/*
 * Opening state of the battle state machine. On entry it records the BeginBattle toggle time and
 * fires that battle event. Unless a scripted event is running, it also starts the timed opening
 * sequence and applies the two mod adjustments to enemies. The opening sequence is an async void
 * chain of short waits: set the battle camera to follow the grid, turn each unit in the
 * generator's list toward its nearest enemy, hide the loading UI, then run the black-screen fade.
 * Only the fade's completion callback sends FINISHED, so the machine leaves this state after the
 * fade, not when OnEnable returns. Both mod methods read a number from the player's portrait name
 * and scale enemy stats by it.
 */
using System;
using System.Collections.Generic;
using Fenratro.Components;
using Fenratro.UI;
using Fenratro.Utility;
using UnityEngine;

namespace Fenratro.FSM.Battle
{
    /// <summary>
    /// 開場狀態，表演戰前演出和設置回合人數。
    /// </summary>
    public class BeginBattle : BattleState
    {
        public bool IsFade = false;



        protected override void OnEnable()
        {
            // fsm.Time is set before the event fires so that, if the event enters the OnEvent
            // state, its OnEventFinish can route back here with BEGINBATTLE.
            fsm.Time = Data.BattleEventToggleTime.BeginBattle;
            fsm.OnBattleEvent(Data.BattleEventToggleTime.BeginBattle);
            // The mod adjustments run once, on the entry that starts the opening sequence, so a
            // return from a scripted event does not adjust the enemies again.
            if (!fsm.OnEvent)
            {
                // SetBeginBattle is async void and returns to this caller at its first await, so
                // the two mod methods below run during its half-second wait, before the camera is
                // set up.
                SetBeginBattle();
                mod_RandomBattleConfig();
                mod_ShilianConfig();
            }
        }

        public async void SetBeginBattle()
        {
            await AsyncTools.GetAwaiter(0.5f);

            // 設置戰鬥攝影機
            BattleCamera.SetBattleCamera();
            BattleCamera.Mode = GameCamera.CameraMode.Battle;
            // The camera follows the grid generator's transform rather than any unit.
            BattleCamera.Target =
                Manager.GridGenerator.transform;
            Debug.Log("戰鬥攝影機設置 : " + BattleCamera.Mode);

            await AsyncTools.GetAwaiter(.1f);

            // Units are turned only after the camera switch and a short delay.
            FacedToNearestEnemy();

            await AsyncTools.GetAwaiter(.1f);

            fsm.UI.HideLoading();
            // OnFadeComplete is passed as the fade's completion callback, and that callback is
            // what sends FINISHED.
            Game.UI.Get<UIBlackScreen>().DoFade(true, 1f, OnFadeComplete);
        }

        public void OnFadeComplete()
        {
            SendEvent("FINISHED");
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Parameterless entry point, tagged with Utility.Button, that passes
        /// fsm.UnitGenerator.WuxiaUnits to the list overload.
        /// </summary>
        [Utility.Button]
        public void FacedToNearestEnemy() => FacedToNearestEnemy(fsm.UnitGenerator.WuxiaUnits);

        /// <summary>
        /// 我方的角色都迎向鄰近的敵方角色
        /// </summary>
        /// <param name="units">我方的角色列表</param>
        void FacedToNearestEnemy(List<Fenratro.Battle.WuxiaUnit> units)
        {
            // Each unit is handed to BattleManager in list order. The list is not filtered by
            // faction here, and an empty list does nothing.
            for (int i = 0; i < units.Count; i++)
            {
                fsm.BattleManager.FacedToNearestEnemy(units[i]);
            }
        }

        /// <summary>
        /// Changes only battle areas whose Id contains modRandomBattle_bt_. Enemies there get
        /// random stat boosts scaled by the player's layer number, full HP and MP, a fixed weapon
        /// id, four random Fist skills and one random mantra.
        /// </summary>
        public void mod_RandomBattleConfig()
        {
            if (fsm.BattleManager.BattleArea.Id.Contains("modRandomBattle_bt_"))
            {
                int playerlayer;
                // The layer number is the second underscore-separated segment of the player's
                // portrait name. Convert.ToInt32 throws if that segment is not an integer, and a
                // name with no underscore makes the [1] index throw.
                playerlayer = Convert.ToInt32(Game.GameData.Exterior[GameConfig.Player].Protrait.Split('_')[1]);
                foreach (Fenratro.Battle.WuxiaUnit targetUnit in fsm.WuxiaUnits)
                {
                    // HP here is current HP, so an enemy already above 100 HP keeps its stats.
                    if (targetUnit.faction == Data.Faction.Enemy && targetUnit.HP <= 100)
                    {
                        // The int overload of UnityEngine.Random.Range excludes its upper bound:
                        // with layer 2, Max_HP gains 200 to 1999 and Attack gains 20 to 199.
                        targetUnit[Fenratro.Battle.BattleProperty.Max_HP] = targetUnit[Fenratro.Battle.BattleProperty.Max_HP] + UnityEngine.Random.Range(100*playerlayer,1000*playerlayer);
                        // HP and MP are set to the new maxima right after each maximum is raised,
                        // so the unit starts the battle full.
                        targetUnit[Fenratro.Battle.BattleProperty.HP] = targetUnit[Fenratro.Battle.BattleProperty.Max_HP];
                        targetUnit[Fenratro.Battle.BattleProperty.Max_MP] = targetUnit[Fenratro.Battle.BattleProperty.Max_MP] + UnityEngine.Random.Range(100*playerlayer,1000*playerlayer);
                        targetUnit[Fenratro.Battle.BattleProperty.MP] = targetUnit[Fenratro.Battle.BattleProperty.Max_MP];
                        targetUnit[Fenratro.Battle.BattleProperty.Attack] = targetUnit[Fenratro.Battle.BattleProperty.Attack]+UnityEngine.Random.Range(10*playerlayer,100*playerlayer);
                        targetUnit[Fenratro.Battle.BattleProperty.Defense] = targetUnit[Fenratro.Battle.BattleProperty.Defense] + UnityEngine.Random.Range(10*playerlayer,100*playerlayer);
                        // Hit gets a flat +100 and Move a flat +layer, with no randomness.
                        targetUnit[Fenratro.Battle.BattleProperty.Hit] = targetUnit[Fenratro.Battle.BattleProperty.Hit]+100;
                        targetUnit[Fenratro.Battle.BattleProperty.Move] = targetUnit[Fenratro.Battle.BattleProperty.Move]+playerlayer;
                        targetUnit[Fenratro.Battle.BattleProperty.Counter] = targetUnit[Fenratro.Battle.BattleProperty.Counter] + UnityEngine.Random.Range(5*playerlayer,10*playerlayer);
                        targetUnit[Fenratro.Battle.BattleProperty.Dodge] = targetUnit[Fenratro.Battle.BattleProperty.Dodge] + UnityEngine.Random.Range(5*playerlayer,10*playerlayer);
                        targetUnit[Fenratro.Battle.BattleProperty.Critical] = targetUnit[Fenratro.Battle.BattleProperty.Critical] + UnityEngine.Random.Range(5*playerlayer,10*playerlayer);
                        targetUnit[Fenratro.Battle.BattleProperty.Parry] = targetUnit[Fenratro.Battle.BattleProperty.Parry] + UnityEngine.Random.Range(5*playerlayer,10*playerlayer);
                        targetUnit.info.Equip[Data.EquipType.Weapon] = "it101099";

                        //攻擊技能、心法
                        var _skill = Game.Data.Get<Data.Skill>();
                        var learnableSkill=new List<string>();
                        // Skill candidates are the skill keys containing ma whose type is Fist;
                        // mantra candidates below are the keys containing xinfa. Both lists are
                        // rebuilt for each boosted enemy.
                        foreach (var item in _skill)
                        {
                            if (item.Key.Contains("ma") && item.Value.Type== Data.PropsCategory.Fist)
                            {
                                learnableSkill.Add(item.Key);
                            }
                        }
                        var _mantra = Game.Data.Get<Data.Mantra>();
                        var learnableMantra = new List<string>();
                        foreach (var item in _mantra)
                        {
                            if (item.Key.Contains("xinfa"))
                            {
                                learnableMantra.Add(item.Key);
                            }
                        }
                        //学会四
                        for (int i = 0; i < 4; i++)
                        {
                            // Four separate random draws from the same candidate list.
                            targetUnit.info.LearnSkill(learnableSkill.Random(),false, true);
                        }
                        targetUnit.info.LearnMantra(learnableMantra.Random());
                    }
                }
            }
        }

        /// <summary>
        /// Changes every enemy, whatever its HP, in areas whose Id contains modShilian_bt_. Stats
        /// scale with GameConfig.mod_ShilianLayer (L) and the player's layer number (p), which is
        /// parsed the same way as above.
        /// </summary>
        public void mod_ShilianConfig()
        {
            if (fsm.BattleManager.BattleArea.Id.Contains("modShilian_bt_"))
            {
                int playerlayer;
                playerlayer = Convert.ToInt32(Game.GameData.Exterior[GameConfig.Player].Protrait.Split('_')[1]);

                // plus_hp = (L² + p²)². For example, L = 3 and p = 2 give (9 + 4)² = 169, which is
                // added to both Max_HP and Max_MP.
                int plus_hp = (GameConfig.mod_ShilianLayer* GameConfig.mod_ShilianLayer+playerlayer*playerlayer) * (GameConfig.mod_ShilianLayer * GameConfig.mod_ShilianLayer + playerlayer * playerlayer);
                foreach (Fenratro.Battle.WuxiaUnit targetUnit in fsm.WuxiaUnits)
                {
                    if (targetUnit.faction == Data.Faction.Enemy)
                    {
                        targetUnit[Fenratro.Battle.BattleProperty.Max_HP] = targetUnit[Fenratro.Battle.BattleProperty.Max_HP] + plus_hp;
                        targetUnit[Fenratro.Battle.BattleProperty.HP] = targetUnit[Fenratro.Battle.BattleProperty.Max_HP];
                        targetUnit[Fenratro.Battle.BattleProperty.Max_MP] = targetUnit[Fenratro.Battle.BattleProperty.Max_MP] + plus_hp;
                        targetUnit[Fenratro.Battle.BattleProperty.MP] = targetUnit[Fenratro.Battle.BattleProperty.Max_MP];
                        // Attack and Defense grow by L·p percent, truncated: Attack 100 with L = 3
                        // and p = 2 becomes (int)(100 + 600 / 100f) = 106.
                        targetUnit[Fenratro.Battle.BattleProperty.Attack] = (int)(targetUnit[Fenratro.Battle.BattleProperty.Attack]+ targetUnit[Fenratro.Battle.BattleProperty.Attack]* GameConfig.mod_ShilianLayer*playerlayer/100f);
                        targetUnit[Fenratro.Battle.BattleProperty.Defense] = (int)(targetUnit[Fenratro.Battle.BattleProperty.Defense] + targetUnit[Fenratro.Battle.BattleProperty.Defense] * GameConfig.mod_ShilianLayer * playerlayer / 100f);
                        targetUnit[Fenratro.Battle.BattleProperty.Hit] = targetUnit[Fenratro.Battle.BattleProperty.Hit] + GameConfig.mod_ShilianLayer * playerlayer;
                        // Move is replaced, not increased. The int Range excludes its top, so Move
                        // becomes p/2 to p inclusive, e.g. 1 or 2 for p = 2.
                        targetUnit[Fenratro.Battle.BattleProperty.Move] = UnityEngine.Random.Range( playerlayer/2, playerlayer+1);
                        // Counter, Dodge, Critical and Parry each gain L·p and are clamped to
                        // 1..90.
                        targetUnit[Fenratro.Battle.BattleProperty.Counter] = Mathf.Clamp(targetUnit[Fenratro.Battle.BattleProperty.Counter] + GameConfig.mod_ShilianLayer * playerlayer, 1, 90);
                        targetUnit[Fenratro.Battle.BattleProperty.Dodge] = Mathf.Clamp(targetUnit[Fenratro.Battle.BattleProperty.Dodge] + GameConfig.mod_ShilianLayer * playerlayer, 1, 90);
                        targetUnit[Fenratro.Battle.BattleProperty.Critical] = Mathf.Clamp(targetUnit[Fenratro.Battle.BattleProperty.Critical] + GameConfig.mod_ShilianLayer * playerlayer, 1, 90);
                        targetUnit[Fenratro.Battle.BattleProperty.Parry] = Mathf.Clamp(targetUnit[Fenratro.Battle.BattleProperty.Parry] + GameConfig.mod_ShilianLayer * playerlayer, 1, 90);
                    }
                }
            }
        }
    }
}
