// Stand-in for the ad SDK's Java class com.offsdk.OffSdkApi: no ad network or screen is here, so
// each call writes one line saying what a device would show. A video is always watched to the end.
using System;
using com.unity3d.player;
using UnityEngine;

namespace com.offsdk
{
    public static class OffSdkApi
    {
        private static string handleName;
        private static bool iconShown;
        private static int iconX, iconY, iconW, iconH;

        public static void init(AndroidJavaObject activity)
        {
            Console.WriteLine("[ad SDK] init");
        }

        public static void setHandleName(AndroidJavaObject activity, string name)
        {
            handleName = name;
            Console.WriteLine("[ad SDK] answers go to " + name);
        }

        public static void showFullAd(AndroidJavaObject activity, string type)
        {
            Console.WriteLine("[ad SDK] full-screen ad, type " + type);
        }

        public static void showVideo(AndroidJavaObject activity, string type)
        {
            Console.WriteLine("[ad SDK] video ad, type " + type + ", watched to the end");
            UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        public static void MoreGame(AndroidJavaObject activity, string name)
        {
            Console.WriteLine("[ad SDK] more games page: " + name);
        }

        public static void showExitDialog(AndroidJavaObject activity, string msg)
        {
            Console.WriteLine("[ad SDK] exit dialog: " + msg);
        }

        public static void showAlertDialog(string msg)
        {
            Console.WriteLine("[ad SDK] alert: " + msg);
        }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            iconShown = true;
            iconX = x;
            iconY = y;
            iconW = w;
            iconH = h;
            Console.WriteLine("[ad SDK] video icon " + imgName + " at " + position + " (" + x + ", " + y + ", "
                + w + "x" + h + ")" + (animation ? ", animated" : ""));
        }

        public static void hiddenVideoIcon()
        {
            iconShown = false;
            Console.WriteLine("[ad SDK] video icon hidden");
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            return iconShown && x >= iconX && x <= iconX + iconW && y >= iconY && y <= iconY + iconH;
        }
    }
}
