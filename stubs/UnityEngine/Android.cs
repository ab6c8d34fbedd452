// Stand-in for the Android side of the payment and sign-in SDK, reached through the engine's
// Java bridge. It answers every purchase unpaid, as the Android side messages the game; only a
// test's own call sets answerPaidForTest.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static bool answerPaidForTest;

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "GetPlatformIdentity": return (T)(object)"android";
                case "GetUID": return (T)(object)Environment.UserName;
                case "GetToken": return (T)(object)("token-" + Environment.UserName);
            }
            throw new InvalidOperationException("no method " + methodName);
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName != "payAfterLogin2") throw new InvalidOperationException("no method " + methodName);
            GameObject target = Player.Find("PaymentCtr");
            if (target == null) return;
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour b) b.Send(answerPaidForTest ? "BuySucCallBack" : "BuyFailCallBack");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
    }
}
