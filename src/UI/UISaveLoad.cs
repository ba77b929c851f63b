using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenratro.Data;
using Fenratro.FSM.Main;
using UnityEngine;

namespace Fenratro.UI
{
    /// <summary>
    /// The save slots with their headers. Choosing a filled slot on the load screen loads that game
    /// and takes the player to its map and place; on the save screen it saves there.
    /// </summary>
    public class UISaveLoad : UIWindow
    {
        private const string FileFormat = "PathOfWuxia_{0:00}.{1}";
        private const GameSaveType Type = GameSaveType.Auto;
        private bool isSave;
        private List<PathOfWuxiaSaveHeader> headers = new List<PathOfWuxiaSaveHeader>();

        public Action OnEnterMain;

        public void SetSaveLoad(bool isSave)
        {
            this.isSave = isSave;
            headers = Game.Platform.ListSaveHeaderFile(Type);
            var filled = headers.Select((h, i) => h.HasData ? $"{i:00} {h.Name} year {h.Year} month {h.Month}" : null).Where(s => s != null).ToList();
            Log($"UISaveLoad shows {headers.Count} {(isSave ? "save" : "load")} slots, filled: {(filled.Count == 0 ? "none" : string.Join(", ", filled))}");
        }

        public async void Select(int slot)
        {
            string path = string.Format(GameConfig.SaveFilePath, string.Format(FileFormat, slot, Type.ToString().ToLowerInvariant() + "save"));
            if (isSave)
            {
                await Game.SaveAsync(Path.GetFileName(path));
                SetSaveLoad(true);
                return;
            }
            if (slot < 0 || slot >= headers.Count || !headers[slot].HasData)
            {
                Log($"UISaveLoad slot {slot:00} is empty");
                return;
            }
            GameData data = GameDataHepler.LoadFile(File.ReadAllBytes(path));
            if (data == null)
            {
                Debug.LogError("[UI] UISaveLoad cannot read " + path);
                return;
            }
            Game.GameData = data;
            data.Initialize();
            Log($"UISaveLoad loads slot {slot:00}: map {data.MapId}");
            var args = new LoadingEventArgs
            {
                MapId = data.MapId,
                PlayerPosition = data.PlayerPostioion,
                PlayerForward = data.PlayerForward,
                LoadType = LoadType.Custom,
                TimeStage = Manager.TimeStage.Default,
                IsForceLoadMap = true,
                IsLoadNpcAndEventCube = true,
            };
            Game.FSM.SendEvent("LOADING", args);
        }

        public void Back()
        {
            Hide();
            OnEnterMain?.Invoke();
        }
    }
}
