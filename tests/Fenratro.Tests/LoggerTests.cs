/*
 * Checks Logger's level filtering by capturing Console.Out in a StringWriter for each test. xUnit
 * builds a new instance per test, so the constructor redirects the output and Dispose restores
 * both the console and the static GameConfig.LogLevel, keeping one test's level out of the next.
 */
using System;
using System.IO;
using Xunit;

namespace Fenratro.Tests
{
    public class LoggerTests : IDisposable
    {
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter output = new StringWriter();
        private readonly Logger.LogLevel level = GameConfig.LogLevel;

        public LoggerTests()
        {
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            GameConfig.LogLevel = level;
        }

        [Fact]
        public void LogWritesOnlyEnabledLevelsWithTheCaller()
        {
            // Levels combine as flags. DEBUG is written with its level tag, the calling file and
            // the calling method. MESSAGE is dropped, and so is DEBUG | NOTICE, because NOTICE is
            // not enabled.
            GameConfig.LogLevel = Logger.LogLevel.DEBUG | Logger.LogLevel.ERROR;

            Logger.Log("shown", Logger.LogLevel.DEBUG);
            Logger.Log("hidden", Logger.LogLevel.MESSAGE);
            Logger.Log("mixed", Logger.LogLevel.DEBUG | Logger.LogLevel.NOTICE);

            string text = output.ToString();
            Assert.Contains("[DEBUG]", text);
            Assert.Contains("[LoggerTests.cs]", text);
            Assert.Contains("[" + nameof(LogWritesOnlyEnabledLevelsWithTheCaller) + "] shown", text);
            Assert.DoesNotContain("hidden", text);
            Assert.DoesNotContain("mixed", text);
        }

        [Fact]
        public void ErrorsAreAlwaysWritten()
        {
            // Errors still appear with every level turned off.
            GameConfig.LogLevel = Logger.LogLevel.NONE;

            Logger.LogError("broken");

            Assert.Contains("broken", output.ToString());
        }

        [Fact]
        public void WarningsAreMutedOnlyAtNone()
        {
            // A warning is written at ERROR, even though no warning flag is set, but dropped at
            // NONE.
            GameConfig.LogLevel = Logger.LogLevel.ERROR;
            Logger.LogWarning("first");
            GameConfig.LogLevel = Logger.LogLevel.NONE;
            Logger.LogWarning("second");

            string text = output.ToString();
            Assert.Contains("first", text);
            Assert.DoesNotContain("second", text);
        }
    }
}
