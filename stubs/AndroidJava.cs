// Stand-in for Unity's Android Java bridge: there is no Java VM here, so each call prints what
// it would call.
using System;
using System.Linq;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		internal string name;

		protected AndroidJavaObject () {
		}
		public AndroidJavaObject (string className, params object[] args) {
			name = className;
			Player.Log("java: new " + className);
		}
		public T GetStatic<T> (string fieldName) {
			Player.Log("java: get " + name + "." + fieldName);
			return (T)(object)new AndroidJavaObject { name = name + "." + fieldName };
		}
		public void Call (string methodName, params object[] args) {
			Player.Log("java: call " + name + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).name : a)) + ")");
		}
		public void Dispose () {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) {
			name = className;
		}
	}
}
