// Billing stand-in for the phone's Java activity that CRBinding reaches through AndroidJavaClass by its full name. It
// answers unpaid: nothing is bought, and it logs which item was refused. loadStore logs what it was handed.
using UnityEngine;

namespace com.evladex.shootinggallery
{
    public class MainActivity
    {
        public static MainActivity mContext = new MainActivity();

        public void purchaseFunction(int index) => Debug.Log("store stand-in: item " + index + " was not bought (unpaid)");

        public void loadStoreFunction(string key, string identifier) => Debug.Log("store stand-in: store loaded for " + identifier + " with key " + key);
    }
}
