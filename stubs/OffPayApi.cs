// Stand-in for the payment SDK's Java class com.off.OffPaySdk2.OffPayApi: no payment can be made
// here, so every charge is answered unpaid ("0,payid,payStr") unless a test's own call sets paid.
using System;
using com.unity3d.player;
using UnityEngine;

namespace com.off.OffPaySdk2
{
    public static class OffPayApi
    {
        // Set only by a test's own call; nothing else sets it.
        public static bool paid;
        private static string handleName;

        public static void onCreate(AndroidJavaObject activity)
        {
            Console.WriteLine("[pay SDK] onCreate");
        }

        public static void setHandleName(string name)
        {
            handleName = name;
            Console.WriteLine("[pay SDK] answers go to " + name);
        }

        public static void doCharge(int payid)
        {
            doCharge(payid, "");
        }

        public static void doCharge(int payid, string payStr)
        {
            Console.WriteLine("[pay SDK] charge " + payid + " " + payStr + ": " + (paid ? "paid" : "unpaid"));
            UnityPlayer.UnitySendMessage(handleName, "handleResult", (paid ? "1," : "0,") + payid + "," + payStr);
        }
    }
}
