/*
 * Sends formatted messages to the Unity console, tagging each with the caller's file name, line
 * and member, which the compiler fills in through the Caller* attributes. Each method gates on
 * GameConfig.LogLevel in its own way: Log(object, ...) checks bit flags and LogWarning checks only
 * for NONE. LogError, LogException and the params overload of Log print regardless of the level.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Fenratro
{
	public static class Logger
	{
		static StringBuilder sb = new StringBuilder();
		/// <summary>
		/// 输出普通日志信息
		/// </summary>
		/// <param name="message">消息内容</param>
		/// <param name="color">消息颜色</param>
		public static void Log(object message, LogLevel level = LogLevel.MESSAGE, string color = "white", [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
		{
			// Passes only when every bit of level is set in the config; with the default 40, DEBUG
			// (8) gives 8 and passes, but MESSAGE (1) gives 0 and is dropped.
			if ((GameConfig.LogLevel & level) != level) return;
			string formattedMessage = string.Format(" [{0}] [{1}] [{2}] {3}"
				, Path.GetFileName(sourceFilePath), sourceLineNumber, memberName, message);
			string coloredMessage = string.Format("<color=yellow>[{0}]</color><color={1}>{2}</color>", level.ToString(), color, formattedMessage);
			Debug.Log(coloredMessage);
		}
		public static void Log(params object[] message)
		{
			// The builder is shared across calls and cleared first; each element's ToString
			// becomes one line, so every element must be non-null.
			sb.Clear();
			for (int i = 0; i < message.Length; i++)
			{
				sb.AppendLine(message[i].ToString());
			}
			Debug.Log(sb.ToString());
        }

		/// <summary>
		/// 输出错误信息
		/// </summary>
		/// <param name="message">错误消息</param>
		public static void LogError(object message, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
		{
			Debug.LogError(string.Format(" [{0}] [{1}] [{2}] {3}"
			, Path.GetFileName(sourceFilePath), sourceLineNumber, memberName, message));
		}
		/// <summary>
		/// 输出错误信息
		/// </summary>
		/// <param name="e">错误消息</param>
		public static void LogException(Exception e)
		{
			Debug.LogException(e);
		}

		public static void LogWarning(object message, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
		{
			if (GameConfig.LogLevel == LogLevel.NONE) return;
			Debug.LogWarning(string.Format(" [{0}] [{1}] [{2}] {3}"
				, Path.GetFileName(sourceFilePath), sourceLineNumber, memberName, message));
		}

		/// <summary>
		/// Each value is a distinct bit, so levels can be combined with | and tested with &amp;.
		/// </summary>
		public enum LogLevel
		{
			NONE = 0,
			MESSAGE = 1 << 0,
			INFORMATION = 1 << 1,
			NOTICE = 1 << 2,
			DEBUG = 1 << 3,
			WARNING = 1 << 4,
			ERROR = 1 << 5
		}
	}
}
