/*
 * Lists the saved games of every GameSaveType and loads the one the player picks. SetSaveLoad asks
 * the platform for each type's save headers and keeps them, and Select reads only that stored
 * copy, so SetSaveLoad must run first; until it does, every slot is reported as missing. Select
 * reads the slot's file, makes the loaded GameData the current game, and sends LOADING to the main
 * state machine to go to the saved map and place. Back hides the screen and calls OnEnterMain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenratro.Data;
using Fenratro.FSM.Main;
using Fenratro.Manager;
using UnityEngine;

namespace Fenratro.UI
{
    /// <summary>
    /// The load screen: the player's own save slots and the autosaves, with their headers. Choosing
    /// a filled slot loads its game and takes the player to its map and place.
    /// </summary>
    public class UISaveLoad : UIWindow
    {
        /// <summary>
        /// Refilled on each SetSaveLoad call; a slot number is an index into its type's list.
        /// </summary>
        private readonly Dictionary<GameSaveType, List<PathOfWuxiaSaveHeader>> headers = new Dictionary<GameSaveType, List<PathOfWuxiaSaveHeader>>();

        public Action OnEnterMain;

        // The menu, its only caller, opens it to load (isSave false).
        public void SetSaveLoad(bool isSave)
        {
            headers.Clear();
            var lists = new List<string>();
            foreach (GameSaveType type in Enum.GetValues<GameSaveType>())
            {
                headers[type] = Game.Platform.ListSaveHeaderFile(type);
                // Only headers with data are listed, each with its list index as two digits, so
                // index 3 shows as 03; empty slots keep their index but are left out of the text.
                var filled = headers[type].Select((h, i) => h.HasData ? $"{i:00} {h.Name} year {h.Year} month {h.Month}" : null).Where(s => s != null).ToList();
                lists.Add($"{type} {headers[type].Count} slots, filled: {(filled.Count == 0 ? "none" : string.Join(", ", filled))}");
            }
            Log($"UISaveLoad shows the load slots: {string.Join("; ", lists)}");
        }

        public void Select(int slot, GameSaveType type = GameSaveType.Manual)
        {
            // An unknown type or an out-of-range slot only logs a message, and nothing is loaded.
            if (!headers.TryGetValue(type, out var list) || slot < 0 || slot >= list.Count)
            {
                Log($"UISaveLoad has no {type} slot {slot}");
                return;
            }
            if (!list[slot].HasData)
            {
                Log($"UISaveLoad: {type} slot {slot:00} is empty");
                return;
            }
            string path = string.Format(GameConfig.SaveFilePath, GamePlatform.SaveFileName(slot, type));
            GameData data = GameDataHepler.LoadFile(File.ReadAllBytes(path));
            // A null result logs an error and leaves the current game unchanged.
            if (data == null)
            {
                Debug.LogError("[UI] UISaveLoad cannot read " + path);
                return;
            }
            Game.GameData = data;
            data.Initialize();
            Log($"UISaveLoad loads {type} slot {slot:00}: map {data.MapId}");
            // The saved position and facing go along with the event, and IsForceLoadMap and
            // IsLoadNpcAndEventCube are set on every load from this screen.
            Game.FSM.SendEvent("LOADING", new LoadingEventArgs
            {
                MapId = data.MapId,
                PlayerPosition = data.PlayerPostioion,
                PlayerForward = data.PlayerForward,
                LoadType = LoadType.Custom,
                TimeStage = TimeStage.Default,
                IsForceLoadMap = true,
                IsLoadNpcAndEventCube = true,
            });
        }

        public void Back()
        {
            Hide();
            OnEnterMain?.Invoke();
        }
    }
}
