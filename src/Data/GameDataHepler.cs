/*
 * Reads and writes save games as an ASCII signature followed by two LZ4-compressed MessagePack
 * blocks: a PathOfWuxiaSaveHeader summary and the full GameData. LoadFile and GetSaveHeader both
 * check the 17-byte signature, skipping a leading UTF-8 byte order mark, before deserializing;
 * LoadFile reads past the header block, then the data, and runs each SaveDataPatch action on the
 * result. The binary SaveFile builds the header from the game state and writes the three parts in
 * that order, while the filename overload writes a readable text dump instead. FenratroResolver
 * supplies formatters for every MessagePack call here.
 */
using MessagePack;
using MessagePack.Formatters;

using System;

using UnityEngine;

using Random = UnityEngine.Random;

namespace Fenratro.Data
{
    /// <summary>
    /// 用於存檔的檔頭
    /// </summary>
    public class PathOfWuxiaSaveHeader
    {
        /// <summary>
        /// 當前年分
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// 當前月分
        /// </summary>
        public int Month { get; set; }

        /// <summary>
        /// 當前回合
        /// </summary>
        public int RoundOfMonth { get; set; }

        /// <summary>
        /// 當前回合時間
        /// </summary>
        public int CurrentTime { get; set; }

        /// <summary>
        /// 存檔時間
        /// </summary>
        public DateTime SaveTime { get; set; }

        /// <summary>
        /// 總遊玩時間
        /// </summary>
        public TimeSpan TotalTime { get; set; }

        /// <summary>
        /// 存檔名
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 任務名
        /// </summary>
        public string QuestName { get; set; } = string.Empty;

        /// <summary>
        /// 存檔螢幕截圖大小
        /// </summary>
        public Vector2 ScreenShotSize { get; set; } = Vector2.zero;

        /// <summary>
        /// Raw screenshot bytes; the save methods fill it by decoding the Base64
        /// GameData.ScreenShot string.
        /// </summary>
        public byte[] ScreenShotData { get; set; } = null;

        /// <summary>
        /// 用於存檔的檔頭是否具有資料 (是否空白存檔格)
        /// </summary>
        public bool HasData { get; set; } = false;

        /// <summary>
        /// 存檔遊戲版本的檔頭
        /// </summary>
        public string GameVersion { get; set; } = "1.036041001";
    }

    /// <summary>
    /// Tries the resolvers in order and uses the first one that returns a formatter, so DateTime
    /// uses the native format, the engine's vectors their own, and every other type
    /// falls back to the contractless resolver.
    /// </summary>
    public class FenratroResolver : IFormatterResolver
    {
        public static IFormatterResolver Instance = new FenratroResolver();

        private static readonly IFormatterResolver[] resolvers = new IFormatterResolver[]
        {
            MessagePack.Resolvers.NativeDateTimeResolver.Instance,
            Converter.UnityResolver.Instance,
            MessagePack.Resolvers.ContractlessStandardResolver.Instance
        };

        /// <summary>
        /// A static generic class gives one cache per type T: its static constructor runs once, on
        /// first use of that T, and stores the chosen formatter for all later calls. If no resolver
        /// handles T, formatter stays null and GetFormatter returns null.
        /// </summary>
        private static class FormatterCache<T>
        {
            public static readonly IMessagePackFormatter<T> formatter;

            static FormatterCache()
            {
                for (int i = 0; i < resolvers.Length; i++)
                {
                    var f = resolvers[i].GetFormatter<T>();
                    if (f != null)
                    {
                        formatter = f;
                        return;
                    }
                }
            }
        }

        public IMessagePackFormatter<T> GetFormatter<T>() => FormatterCache<T>.formatter;
    }

    public static class GameDataHepler
    {
        /// <summary>
        /// Wraps the buffer in streams for the StreamReader overload and disposes them once it
        /// returns; the reader itself is only used for its BaseStream.
        /// </summary>
        public static GameData LoadFile(byte[] buffer)
        {
            GameData data = null;

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            using (System.IO.StreamReader sr = new System.IO.StreamReader(ms))
            {
                data = LoadFile(sr);
            }

            return data;
        }

        /// <summary>
        /// 讀取遊戲存檔方法，read in game data
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        public static GameData LoadFile(System.IO.StreamReader sr)
        {
            // Seventeen bytes is the length of the signature WUXIASCHOOL_B_1_0. The count returned
            // by Read is not checked, so input shorter than the signature leaves trailing zero
            // bytes and fails the comparison below.
            var headerBytes = new byte[17];

            // 讀取存檔 ASCII Header 確認這個 binary data 格式正確 (WUXIASCHOOL_B_1_0)
            sr.BaseStream.Read(headerBytes, 0, headerBytes.Length);
            // adding BOM detect
            if (headerBytes[0] == 0xEF && headerBytes[1] == 0xBB && headerBytes[2] == 0xBF)
            {
                // With a byte order mark EF BB BF in front, the signature is reread from offset 3,
                // leaving the stream at offset 20 instead of 17 for the blocks that follow.
                sr.BaseStream.Position = 3;
                sr.BaseStream.Read(headerBytes, 0, headerBytes.Length);
            }
            GameData result = null;
            string header = System.Text.Encoding.ASCII.GetString(headerBytes);
            Logger.Log("Read Data Format = " + header);

            if (header == "WUXIASCHOOL_B_1_0")
            {
                // 以 MessagePack 讀取存檔，並對遊戲存檔物件進行修正
                MessagePack.LZ4MessagePackSerializer.Deserialize<PathOfWuxiaSaveHeader>(sr.BaseStream, FenratroResolver.Instance, true);
                // The header block read just before is discarded; reading it only moves the stream
                // past it. The true argument requests a strict read of one block, so the stream
                // stays at the start of the GameData block.
                result = MessagePack.LZ4MessagePackSerializer.Deserialize<GameData>(sr.BaseStream, FenratroResolver.Instance, true);
            }
            else
            {
                // Any other signature, including an empty or truncated input, logs an error and
                // returns null without running patches.
                Logger.LogError("存檔 Header 錯誤 " + GameConfig.GameDataHeader + " !!");
                return null;
            }

            // ==============================================
            // ================** 存檔修復程序 **===============
            if (result != null)
            {
                // Each patch runs in array order on the loaded object; with the array empty, the
                // deserialized data comes back unchanged.
                for (int i = 0; i < SaveDataPatch.Patch.Length; i++)
                {
                    SaveDataPatch.Patch[i](result);
                }
            }
            // ==============================================
            return result;
        }

        /// <summary>
        /// 非同步讀取遊戲存檔方法
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static async System.Threading.Tasks.Task<GameData> LoadFileAsync(byte[] buffer)
        {
            GameData data = null;

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            using (System.IO.StreamReader sr = new System.IO.StreamReader(ms))
            {
                // Awaiting inside the using blocks keeps the streams open until the background
                // load finishes.
                data = await LoadFileAsync(sr);
            }

            return data;
        }

        /// <summary>
        /// 非同步讀取遊戲存檔方法
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        public static async System.Threading.Tasks.Task<GameData> LoadFileAsync(System.IO.StreamReader sr)
        {
            // Runs the synchronous LoadFile as a task started by Task.Factory, so a caller can
            // await it without blocking; any exception it throws surfaces at the await.
            return await System.Threading.Tasks.Task.Factory.StartNew<GameData>(() =>
            {
                return LoadFile(sr);
            });
        }

        /// <summary>
        /// 儲存遊戲存檔，USED for save debug file
        /// </summary>
        /// <param name="data"></param>
        /// <param name="filename"></param>
        public static void SaveFile(GameData data, string filename)
        {
            // Convert.FromBase64String throws if GameData.ScreenShot is null or not valid Base64,
            // so saving needs a captured screenshot first. HasData is left false in this text
            // dump.
            PathOfWuxiaSaveHeader header = new PathOfWuxiaSaveHeader()
            {
                Name = data.Exterior[GameConfig.Player].FullName(),
                QuestName = data.Quest.GetQuestName(),
                Year = data.Round.CurrentYear,
                Month = data.Round.CurrentMonth,
                RoundOfMonth = data.Round.CurrentRoundOfMonth,
                CurrentTime = data.Round.CurrentTime,
                SaveTime = DateTime.Now,
                TotalTime = data.TotalTime,
                ScreenShotSize = GameData.ScreenShotSize,
                ScreenShotData = Convert.FromBase64String(GameData.ScreenShot),
                GameVersion = data.GameVersion,
            };

            if (GameConfig.GameDataHeader == "WUXIASCHOOL_B_1_0")
            {
                // Writes a text file: the signature line, the configured header, then one line per
                // header field, the screenshot still in Base64, and finally the game data as JSON
                // converted from its MessagePack form.
                System.Text.StringBuilder headerBuilder = new System.Text.StringBuilder();

                // 寫入存檔 Header
                headerBuilder.AppendLine("WUXIASCHOOL_B_1_0");
                headerBuilder.AppendLine(GameConfig.GameDataHeader);
                headerBuilder.AppendLine(header.Name);
                headerBuilder.AppendLine(header.QuestName);
                headerBuilder.AppendLine(header.Year.ToString());
                headerBuilder.AppendLine(header.Month.ToString());
                headerBuilder.AppendLine(header.RoundOfMonth.ToString());
                headerBuilder.AppendLine(header.CurrentTime.ToString());
                headerBuilder.AppendLine(header.SaveTime.ToString());
                headerBuilder.AppendLine(header.TotalTime.ToString());
                headerBuilder.AppendLine(header.ScreenShotSize.x + ", " + header.ScreenShotSize.y + ", 0");
                headerBuilder.AppendLine(GameData.ScreenShot);  // 以 Base64 String 輸出
                string json = MessagePack.LZ4MessagePackSerializer.ToJson<GameData>(data, FenratroResolver.Instance);
                headerBuilder.Append(json);
                // filename is substituted into GameConfig.DebugSaveFilePath by string.Format to
                // give the output path.
                System.IO.File.WriteAllText(string.Format(GameConfig.DebugSaveFilePath, filename), headerBuilder.ToString());
            }
            else
            {
                Logger.LogError("存檔 Header 錯誤 " + GameConfig.GameDataHeader + " !!");
            }
        }

        /// <summary>
        /// 儲存遊戲存檔
        /// </summary>
        /// <returns></returns>
        public static byte[] SaveFile(GameData data)
        {
            // HasData is set true so a slot read back through GetSaveHeader reports that it holds
            // a save, unlike a default header.
            PathOfWuxiaSaveHeader header = new PathOfWuxiaSaveHeader()
            {
                Name = data.Exterior[GameConfig.Player].FullName(),
                QuestName = data.Quest.GetQuestName(),
                Year = data.Round.CurrentYear,
                Month = data.Round.CurrentMonth,
                RoundOfMonth = data.Round.CurrentRoundOfMonth,
                CurrentTime = data.Round.CurrentTime,
                SaveTime = DateTime.Now,
                TotalTime = data.TotalTime,
                ScreenShotSize = GameData.ScreenShotSize,
                ScreenShotData = Convert.FromBase64String(GameData.ScreenShot),
                HasData = true,
                GameVersion = data.GameVersion,
            };

            // Binary layout is the ASCII signature, then the LZ4 header block, then the LZ4 game
            // data block. LoadFile and GetSaveHeader expect exactly this order.
            if (GameConfig.GameDataHeader == "WUXIASCHOOL_B_1_0")
            {
                // The signature is written without a byte order mark; the readers accept it with
                // or without one.
                byte[] bheader = System.Text.Encoding.ASCII.GetBytes("WUXIASCHOOL_B_1_0");

                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    ms.Write(bheader, 0, bheader.Length);
                    MessagePack.LZ4MessagePackSerializer.Serialize<PathOfWuxiaSaveHeader>(ms, header, FenratroResolver.Instance);
                    MessagePack.LZ4MessagePackSerializer.Serialize<GameData>(ms, data, FenratroResolver.Instance);

                    // ToArray copies the written bytes out before the stream is disposed; a header
                    // mismatch instead logs and returns null.
                    return ms.ToArray();
                }
            }
            else
            {
                Logger.LogError("存檔 Header 錯誤 " + GameConfig.GameDataHeader + " !!");
                return null;
            }
        }

        /// <summary>
        /// 非同步儲存遊戲存檔
        /// </summary>
        /// <returns></returns>
        public static async System.Threading.Tasks.Task<byte[]> SaveFileAsync(GameData data)
        {
            // Serializes the same data object from a background task started by
            // Task.Factory.StartNew.
            return await System.Threading.Tasks.Task.Factory.StartNew<byte[]>(() =>
            {
                return SaveFile(data);
            });
        }

        /// <summary>
        /// 獲得遊戲存檔的檔頭
        /// </summary>
        /// <param name="header"></param>
        public static void GetSaveHeader(byte[] buffer, ref PathOfWuxiaSaveHeader header)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            using (System.IO.StreamReader sr = new System.IO.StreamReader(ms))
            {
                GetSaveHeader(sr, ref header);
            }
        }

        /// <summary>
        /// 獲得遊戲存檔的檔頭
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="header"></param>
        public static void GetSaveHeader(System.IO.Stream stream, ref PathOfWuxiaSaveHeader header)
        {
            // Disposing the StreamReader also closes the stream passed in, so callers cannot keep
            // reading it afterwards.
            using (System.IO.StreamReader sr = new System.IO.StreamReader(stream))
            {
                GetSaveHeader(sr, ref header);
            }
        }

        /// <summary>
        /// 獲得遊戲存檔的檔頭
        /// </summary>
        /// <param name="sr"></param>
        /// <param name="header"></param>
        public static void GetSaveHeader(System.IO.StreamReader sr, ref PathOfWuxiaSaveHeader header)
        {
            // Same signature and byte-order-mark check as LoadFile, but only the header block is
            // read, leaving the larger GameData block untouched. On a mismatch header keeps
            // whatever value the caller passed.
            var buffer = new byte[17];

            // 讀取存檔 ASCII Header 確認這個 binary data 格式正確 (WUXIASCHOOL_B_1_0)
            sr.BaseStream.Read(buffer, 0, buffer.Length);
            // adding BOM detect
            if (buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF)
            {
                sr.BaseStream.Position = 3;
                sr.BaseStream.Read(buffer, 0, buffer.Length);
            }
            string format = System.Text.Encoding.ASCII.GetString(buffer);
            Logger.Log("Read Header Format = " + format);

            if (format == "WUXIASCHOOL_B_1_0")
            {
                header = MessagePack.LZ4MessagePackSerializer.Deserialize<PathOfWuxiaSaveHeader>(sr.BaseStream, FenratroResolver.Instance, true);
            }
        }
    }

    /// <summary>
    /// Actions run by LoadFile, in array order, on every successfully loaded GameData; adding an
    /// entry here lets it adjust each loaded save before it is returned.
    /// </summary>
    internal static class SaveDataPatch
    {
        internal static Action<GameData>[] Patch = new Action<GameData>[]
        {
        };
    }
}
