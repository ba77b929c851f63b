using System.Collections.Generic;
using System.IO;
using Fenratro.Data;

namespace Fenratro
{
    /// <summary>
    /// The save slots: each save type has SlotCount files named by SaveFileName, at
    /// GameConfig.SaveFilePath relative to the working directory.
    /// </summary>
    public class GamePlatform
    {
        public const int SlotCount = 20;

        /// <summary>
        /// The file name of a slot, as the autosave names it.
        /// </summary>
        public static string SaveFileName(int slot, GameSaveType type)
        {
            return string.Format("PathOfWuxia_{0:00}.{1}", slot, type == GameSaveType.Auto ? "autosave" : "save");
        }

        /// <summary>
        /// One header per slot in slot order, read without the game data; an empty slot's header
        /// has no data.
        /// </summary>
        public List<PathOfWuxiaSaveHeader> ListSaveHeaderFile(GameSaveType type)
        {
            var headers = new List<PathOfWuxiaSaveHeader>();
            for (int i = 0; i < SlotCount; i++)
            {
                var header = new PathOfWuxiaSaveHeader();
                string path = string.Format(GameConfig.SaveFilePath, SaveFileName(i, type));
                if (File.Exists(path))
                    GameDataHepler.GetSaveHeader(File.OpenRead(path), ref header);
                headers.Add(header);
            }
            return headers;
        }
    }
}
