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
    /// The save slots with their headers: the save screen lists the player's own slots, the load
    /// screen those and the autosaves. Choosing a slot saves there, or loads its game and takes the
    /// player to its map and place.
    /// </summary>
    public class UISaveLoad : UIWindow
    {
        private readonly Dictionary<GameSaveType, List<PathOfWuxiaSaveHeader>> headers = new Dictionary<GameSaveType, List<PathOfWuxiaSaveHeader>>();
        private bool isSave;

        public Action OnEnterMain;

        public void SetSaveLoad(bool isSave)
        {
            this.isSave = isSave;
            headers.Clear();
            var lists = new List<string>();
            foreach (GameSaveType type in isSave ? new[] { GameSaveType.Manual } : Enum.GetValues<GameSaveType>())
            {
                headers[type] = Game.Platform.ListSaveHeaderFile(type);
                var filled = headers[type].Select((h, i) => h.HasData ? $"{i:00} {h.Name} year {h.Year} month {h.Month}" : null).Where(s => s != null).ToList();
                lists.Add($"{type} {headers[type].Count} slots, filled: {(filled.Count == 0 ? "none" : string.Join(", ", filled))}");
            }
            Log($"UISaveLoad shows the {(isSave ? "save" : "load")} slots: {string.Join("; ", lists)}");
        }

        public async void Select(int slot, GameSaveType type = GameSaveType.Manual)
        {
            if (!headers.TryGetValue(type, out var list) || slot < 0 || slot >= list.Count)
            {
                Log($"UISaveLoad has no {type} slot {slot}");
                return;
            }
            if (isSave)
            {
                await Game.SaveAsync(GamePlatform.SaveFileName(slot, type));
                SetSaveLoad(true);
                return;
            }
            if (!list[slot].HasData)
            {
                Log($"UISaveLoad: {type} slot {slot:00} is empty");
                return;
            }
            string path = string.Format(GameConfig.SaveFilePath, GamePlatform.SaveFileName(slot, type));
            GameData data = GameDataHepler.LoadFile(File.ReadAllBytes(path));
            if (data == null)
            {
                Debug.LogError("[UI] UISaveLoad cannot read " + path);
                return;
            }
            Game.GameData = data;
            data.Initialize();
            Log($"UISaveLoad loads {type} slot {slot:00}: map {data.MapId}");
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
