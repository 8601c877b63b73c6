// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject). The activity prints each call as
// `Android: Method(args)` and never calls back: the Android side's answers are the example's `send` commands.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject();
			throw new InvalidOperationException("No field " + fieldName + " in " + className);
		}
	}
}
