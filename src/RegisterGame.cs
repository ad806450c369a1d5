/*
 * Takes Unity's current Android activity and passes it to the ConnectionFromService method of a
 * Java service-connection object; the result is always true.
 */
using UnityEngine;

public class RegisterGame {
	public static bool RestartService()
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))//获取unity中的加载类
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))//获取当前的activity
			{
				using(AndroidJavaObject jcs = new AndroidJavaObject("com.talrito.registerlib.Pelrolia_ServiceConnect"))
				{
					jcs.Call("ConnectionFromService", jo);//Service的重新连接
				}
			}
		}
		
		return true;
	}
}
