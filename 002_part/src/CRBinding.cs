/*
 * Forwards store actions from Unity to native code: purchase and loadStore call methods on the
 * Android activity held in the static mContext field, and restore calls a natively linked
 * function.
 */
using UnityEngine;

using System.Runtime.InteropServices;

public class CRBinding : MonoBehaviour
{
	
	[DllImport ("__Internal")]
	private static extern void purchaseFunction(int index);

	[DllImport ("__Internal")]
	private static extern void restoreFunction(int index);

	[DllImport ("__Internal")]
	private static extern void loadStoreFunction(string sku);

    public static void purchase (int index)
    {
		// In the editor there is no Android activity, so the call returns before touching the Java
		// bridge.
		if (Application.isEditor)
			return;

        using (var pluginClass = new AndroidJavaClass("com.evladex.shootinggallery.MainActivity"))
        using (var staticActivity = pluginClass.GetStatic<AndroidJavaObject>("mContext"))
        {
            staticActivity.Call("purchaseFunction", index);
        }
    }

    public static void restore (int index)
    {
		restoreFunction(index);
    }

	public static void loadStore()
	{
		if (Application.isEditor)
			return;

		string identifier = "com.evladex.shootinggallery.purchaseak47";

		string price = "YOUR_STORE_LICENSE_PUBLIC_KEY";

		using (var pluginClass = new AndroidJavaClass("com.evladex.shootinggallery.MainActivity"))
		using (var staticActivity = pluginClass.GetStatic<AndroidJavaObject>("mContext"))
		{
			// Arguments go in this order: price first, then the product identifier.
			staticActivity.Call("loadStoreFunction", price, identifier);
		}
	}

}
