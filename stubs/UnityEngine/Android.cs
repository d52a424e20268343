// Stand-in for the Unity Android bridge and the game's Android activity with the payment SDK.
// The activity answers the way an unpaid store does: every Pay and every order check ends in
// PayFailed. Its answers reach the object named HuaWeiSDKManager by UnitySendMessage, on the
// next frame. Every call is printed.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const string receiver = "HuaWeiSDKManager";
        static int tradeCount;

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[activity] " + methodName + " " + string.Join(",", args));
            switch (methodName)
            {
                case "AppInit":
                    Host.UnitySendMessage(receiver, "InitCallBack", "0");
                    break;
                case "Pay":
                    string tradeNo = "T" + (++tradeCount);
                    Host.UnitySendMessage(receiver, "ReceiveOrderID", tradeNo);
                    Host.UnitySendMessage(receiver, "PayFailed", tradeNo);
                    break;
                case "CheckOrder":
                    Host.UnitySendMessage(receiver, "PayFailed", (string)args[0]);
                    break;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        /// <summary>
        /// Every static field read gives the activity.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject();
        }
    }
}
