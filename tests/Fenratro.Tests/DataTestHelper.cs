using System;
using Fenratro.Data;
using Fenratro.Resource;
using Ninject;

namespace Fenratro.Tests
{
    /// <summary>
    /// The data services as the game's start binds them: the table provider over the shipped
    /// AssetBundles and a new game's GameData.
    /// </summary>
    public static class DataTestHelper
    {
        public static GameData NewGame()
        {
            Game.Data = new DataProvider(new ResourceProvider());
            var kernel = new StandardKernel();
            kernel.Bind<IDataProvider>().ToConstant(Game.Data);
            Game.Kernel = kernel;
            Game.GameData = GameData.GetDefault(kernel);
            return Game.GameData;
        }
    }
}
