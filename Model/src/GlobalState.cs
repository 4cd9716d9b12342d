using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Model
{
	/// <summary>
	/// All shared parameters
	/// </summary>
	public class GlobalState
	{
	
		/// <summary>
		/// 获取设置控件中Tag标签里的参数使用这个
		/// </summary>
		public static Dictionary<string, Object> Tag = new Dictionary<string, object>();
		/// <summary>
		/// 错误信息
		/// </summary>
		private static List<string> errorList = new List<string>();
		/// <summary>
		/// 错误信息
		/// </summary>
		public static List<string> Liststr
		{
			get
			{
				// Returns the live list rather than a copy, so every caller sees the same changes.
				return errorList;
			}
			set
			{
				// Replacing the list swaps the shared instance, and references taken from earlier
				// reads still point to the old list.
				errorList = value;
			}
		}
		/// <summary>
		/// 存储对象
		/// </summary>
		private static Object storedObject;
		/// <summary>
		/// 存储对象
		/// </summary>
		public static Object Obj
		{
			get
			{
				return storedObject;
			}
			set
			{
				storedObject = value;
			}
		}

		static Dictionary<string, Control> controls = new Dictionary<string, Control>();

		/// <summary>
		/// 控件的集合
		/// </summary>
		public static Dictionary<string, Control> ControlDic
		{
			get
			{
				return controls;
			}
			set
			{
				// Assigning here replaces the whole registry without carrying over earlier
				// entries.
				controls = value;
			}
		}

		static Dictionary<string, Object> data = new Dictionary<string, object>();

		/// <summary>
		/// 数据集合
		/// </summary>
		public static Dictionary<string, object> DataDic
		{
			get
			{
				return data;
			}
			set
			{
				data = value;
			}
		}

		/// <summary>
		/// 客户端程序启动的路径
		/// </summary>
		public static string ClientWindowFilePath = AppDomain.CurrentDomain.BaseDirectory + "c";

		/// <summary>
		/// 测试开始执行时
		/// </summary>
		public static bool IsStartTask = false;
	}
}
