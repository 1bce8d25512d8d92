// The start: does the game's and the engine's part, running each job of the scripts once.
using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs each game job once against the stub SDKs, so each step's result shows up as console lines.
/// </summary>
public static class Example
{
    public static void Main()
    {
        Evledex4Unity game = Evledex4Unity.Instance;

        // The stub video SDK reports every video as watched, so ShowVideoAd runs this callback at
        // once, and the callback shows the reward alert.
        AdVedioCallBack.Instance.SetCallback(() => game.ShowVideoRewardDlg(50));
        game.ShowVideoAd("5");

        game.ShowFullScreenAd("3");
        game.ShowFullScreenAd("10");

        // The icon comes up at its default rectangle, from (70, 30) with size 226x165. So (100,
        // 100) falls inside it and (500, 500) falls outside it.
        game.ShowVideoIcon();
        Console.WriteLine("touch inside the icon: " + Touch(100, 100));
        Console.WriteLine("touch outside the icon: " + Touch(500, 500));
        game.HiddenVideoIcon();
        Console.WriteLine("touch inside the hidden icon: " + Touch(100, 100));

        game.MoreGame();
        game.ShowBanner("bottom");
        game.CloseBanner();

        // The stub pay SDK answers unpaid unless OffPayApi.paid is set, so the two Pay calls below
        // print nothing from this callback.
        AdPayCallback.Instance.SetCallback((payid, payStr) => Console.WriteLine("paid: " + payid + " " + payStr));
        game.Pay(1, "100 gold");
        game.Pay(2);

        Console.WriteLine("next day: " + game.IsNextDay());
        // After a claim, IsNextDay reads false for the rest of the calendar day.
        game.SetBonusCount();
        Console.WriteLine("next day: " + game.IsNextDay() + ", bonus count: " + game.GetBonusCount()
            + ", seconds to midnight: " + game.RemainSeconds());

        game.AddGoldPurchaseTimes(1);
        Console.WriteLine("purchased at 1: cash " + game.GetCashPurchaseTimes(1) + ", gold "
            + game.GetGoldPurchaseTimes(1) + ", package " + game.GetPackagePurchaseTimes(1));

        game.ExitGame();
        // A type 10 full-screen ad appears about four seconds after its call. This wait keeps the
        // process alive until that ad's line is printed.
        Thread.Sleep(4500);
    }

    private static bool Touch(float x, float y)
    {
        // Only a touch in its Began phase counts as a click on the icon, so each probe uses that
        // phase.
        Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
        return Evledex4Unity.Instance.CheckInVideoIconArea();
    }
}
