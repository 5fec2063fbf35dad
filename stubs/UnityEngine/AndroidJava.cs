// Stand-in for the Android device's Java bridge, which can't be had here and is not rebuilt: each
// object records the calls made on it, and starting an activity prints the intent it was handed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected string mClassName;
		protected string mOrigin;
		private readonly List<string> mCalls = new List<string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			mClassName = className;
			mOrigin = "new " + className + "(" + Join(args) + ")";
		}

		/// <summary>
		/// A static string field reads as its own name; any other field is an object that records
		/// where it came from.
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			return Result<T>(fieldName, mClassName + "." + fieldName);
		}

		public void Call(string methodName, params object[] args)
		{
			mCalls.Add(methodName + "(" + Join(args) + ")");
			if (methodName == "startActivity")
			{
				Console.WriteLine(mOrigin + ".startActivity(" + Join(args) + ")");
			}
		}

		public T Call<T>(string methodName, params object[] args)
		{
			string call = methodName + "(" + Join(args) + ")";
			mCalls.Add(call);
			return Result<T>(call, ToString() + "." + call);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			string call = methodName + "(" + Join(args) + ")";
			return Result<T>(call, mClassName + "." + call);
		}

		private static T Result<T>(string text, string origin)
		{
			if (typeof(T) == typeof(string))
			{
				return (T)(object)text;
			}
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				AndroidJavaObject o = new AndroidJavaObject(origin);
				o.mOrigin = origin;
				return (T)(object)o;
			}
			return default(T);
		}

		private static string Join(object[] args)
		{
			return string.Join(", ", args);
		}

		public override string ToString()
		{
			return mCalls.Count == 0 ? mOrigin : mOrigin + " { " + string.Join("; ", mCalls) + " }";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
			mOrigin = className;
		}
	}
}
