// Stand-in for the Android Java bridge (AndroidJavaClass/AndroidJavaObject): the device's part, plain. The
// permission plug-in answers from a set of granted permissions (empty in a new data folder, and kept there, as the
// device keeps them across launches); a grant request grants the permission and answers by SendMessage to the
// PermissionGranter object on the next frame, as the Java side does.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_ClassName;
		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
			return default(T);
		}
		public void CallStatic(string methodName, params object[] args) { Device.CallStatic(m_ClassName, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Device.CallStatic(m_ClassName, methodName, args); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class Device
	{
		public static readonly HashSet<string> GrantedPermissions = new HashSet<string>();
		public static readonly List<string> Requests = new List<string>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? ".", "permissions.txt"); } }

		internal static void Load()
		{
			GrantedPermissions.Clear(); Requests.Clear();
			if (File.Exists(FilePath)) GrantedPermissions.UnionWith(File.ReadAllLines(FilePath));
		}

		internal static object CallStatic(string className, string method, object[] args)
		{
			if (className.EndsWith(".PermissionGranter"))
			{
				string permission = (string)args[1];
				if (method == "IsPermissionGranted") return GrantedPermissions.Contains(permission) ? 0 : -1;
				if (method == "GrantPermission")
				{
					Requests.Add(permission);
					GrantedPermissions.Add(permission);
					File.WriteAllLines(FilePath, GrantedPermissions);
					Engine.NextFrame(() =>
					{
						var target = GameObject.Find("PermissionGranter");
						if (target != null) target.SendMessage("permissionRequestCallbackInternal", "PERMISSION_GRANTED");
					});
				}
			}
			return null;
		}
	}
}
