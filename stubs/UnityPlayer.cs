// Stand-in for the Java class com.unity3d.player.UnityPlayer of the Unity Android player: the
// current activity, and UnitySendMessage, by which a native SDK answers a script.
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null)
            {
                target.SendMessage(methodName, message);
            }
        }
    }
}
