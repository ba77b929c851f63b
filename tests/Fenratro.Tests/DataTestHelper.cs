using System;
using System.Collections.Generic;
using Fenratro.Data;
using Fenratro.Events;
using Fenratro.Resource;
using Fenratro.UI;
using Ninject;
using UnityEngine;

namespace Fenratro.Tests
{
    /// <summary>
    /// The data services as the game's start binds them: the table provider over the shipped
    /// AssetBundles, a new game's GameData, a UI canvas and an event router that keeps what is sent.
    /// </summary>
    public static class DataTestHelper
    {
        public static readonly List<EventArgs> Sent = new List<EventArgs>();

        public static GameData NewGame()
        {
            Sent.Clear();
            Game.Data = new DataProvider(new ResourceProvider());
            var kernel = new StandardKernel();
            kernel.Bind<IDataProvider>().ToConstant(Game.Data);
            Game.Kernel = kernel;
            Game.UI = new GameObject("UI").AddComponent<UIManager>();
            Game.UI.Canvas = Game.UI.transform;
            Game.Event = new Router();
            Game.GameData = GameData.GetDefault(kernel);
            return Game.GameData;
        }

        private class Router : IEventRouter
        {
            public void AddListener<T>(IEventListener<T> listener) where T : EventArgs
            {
            }

            public void RemoveListener<T>(IEventListener<T> listener) where T : EventArgs
            {
            }

            public void Send<T>(T e) where T : EventArgs => Sent.Add(e);
        }
    }
}
