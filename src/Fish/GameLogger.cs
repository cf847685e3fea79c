/*
 * Sends game log messages to the Unity console at info, warning and error levels. Each level has a
 * plain-string method and a format method that passes the format and arguments to the matching
 * Debug Format call. Log and LogFormat are exceptions and are debug-only.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace Fish
{
	public static class GameLogger
    {
		//info级别日志，程序的关键运行点，打印一些个人信息、事件、时间，程序启动路径 
		public static void Info(string message) 
        { 
			Debug.Log(message); 
		}

		//将给出的格式和参数组合到格式化的字符串中，并打印info级别的日志
		public static void InfoFormat(string format, params object[] args) 
        { 
			Debug.LogFormat(format, args); 
		}

		/// <summary>
		/// The Conditional attribute removes calls to this method, argument evaluation included,
		/// unless the calling code defines DEBUG; the same holds for LogFormat below.
		/// </summary>
		[Conditional("DEBUG")] 
		public static void Log(string message) 
        { 
        }

		[Conditional("DEBUG")]
		public static void LogFormat(string format, params object[] args) 
        { 
		}

		//warning级别日志，程序当前原因，无法执行的操作
		public static void LogWarning(string message) 
        { 
			Debug.LogWarning(message); 
		}
		
		//将给出的格式和参数组合到格式化的字符串中，并打印warning级别日志
		public static void LogWarningFormat(string format, params object[] args) 
        { 
			Debug.LogWarningFormat(format, args); 
		}

		//error级别日志，程序运行的时候接收的错误
		public static void LogError(string message) 
        { 
			Debug.LogError(message); 
		}

		//将给出的格式和参数组合到格式化的字符串中，并打印error级别日志
		public static void LogErrorFormat(string format, params object[] args)
        { 
			Debug.LogErrorFormat(format, args); 
		}

	}
}
