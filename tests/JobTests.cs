/*
 * Checks each game job against the stub SDKs by reading the console lines the stubs and the game
 * print. All console output goes into one shared log. Output cuts out just the part an action
 * wrote, and the static constructor keeps the start-up lines from the first use of Instance. The
 * stub state is static and shared by every test: the pay flag, the icon, PlayerPrefs and the
 * touches. So the tests run one at a time, and each one resets whatever it changes.
 */
using System;
using System.IO;
using System.Threading;
using com.off.OffPaySdk2;
using com.unity3d.player;
using UnityEngine;
using Xunit;

// The engine's state (PlayerPrefs, touches, the console) is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Every console line of the test run collects here, so it grows for the whole run.
    /// </summary>
    private static readonly StringWriter log = new StringWriter();
    private static readonly string startLog;
    private readonly Evledex4Unity game = Evledex4Unity.Instance;

    static JobTests()
    {
        // The delayed full-screen ad writes from a thread-pool continuation, so the writer is
        // synchronized against the test thread.
        Console.SetOut(TextWriter.Synchronized(log));
        startLog = Output(() => { var unused = Evledex4Unity.Instance; });
    }

    private static string Output(Action action)
    {
        // Whatever the action appends after this length is its output. For example, if the log
        // holds 120 chars and the action adds 30, only those 30 are returned.
        int from = log.ToString().Length;
        action();
        return log.ToString().Substring(from);
    }

    /// <summary>
    /// Replaces the current frame's touches with this single touch before asking the game.
    /// </summary>
    private bool TouchAt(float x, float y, TouchPhase phase)
    {
        Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(x, y), phase = phase } };
        return game.CheckInVideoIconArea();
    }

    [Fact]
    public void StartUpOpensBothSdksAndRegistersTheCallbackObjects()
    {
        Assert.Contains("[ad SDK] init", startLog);
        Assert.Contains("[pay SDK] onCreate", startLog);
        Assert.Contains("[ad SDK] answers go to AdVedioCallBack", startLog);
        Assert.Contains("[pay SDK] answers go to PayCallback", startLog);
        // SDK answers reach a script only through a GameObject found by name, so each callback
        // singleton must sit on the object with the name that was registered.
        Assert.Same(GameObject.Find("AdVedioCallBack"), AdVedioCallBack.Instance.gameObject);
        Assert.Same(GameObject.Find("PayCallback"), AdPayCallback.Instance.gameObject);
    }

    [Fact]
    public void FullScreenAdShowsAtOnceAndType10FourSecondsLater()
    {
        Assert.Contains("full-screen ad, type 3", Output(() => game.ShowFullScreenAd("3")));
        // The 3.5-second sleep shows the type 10 ad is held back. The second check, one second
        // later, shows it arrives between 3.5 and 4.5 seconds after the call.
        Assert.DoesNotContain("full-screen ad", Output(() => { game.ShowFullScreenAd("10"); Thread.Sleep(3500); }));
        Assert.Contains("full-screen ad, type 10", Output(() => Thread.Sleep(1000)));
    }

    [Fact]
    public void RewardedVideoRunsTheCallbackOnceAndClearsIt()
    {
        int runs = 0;
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        Assert.Contains("video ad, type 5", Output(() => game.ShowVideoAd("5")));
        // A second "1" answer, sent by hand after the stub's own answer, leaves the count at 1
        // because the callback was cleared after its first run.
        UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "1");
        Assert.Equal(1, runs);
    }

    [Fact]
    public void RewardMessageAndToastShowAnAlert()
    {
        // The 50 passed in is doubled, which gives Gold 100.
        Assert.Contains("[ad SDK] alert: Congratulations! Get a double rewards, Gold: 100",
            Output(() => game.ShowVideoRewardDlg(50)));
        Assert.Contains("[ad SDK] alert: hello", Output(() => game.Toast("hello")));
    }

    [Fact]
    public void VideoIconIsClickedUntilHidden()
    {
        // With the default arguments, the rectangle spans x 70 to 296 and y 30 to 195, so (100,
        // 100) is inside it.
        Assert.Contains("video icon doublereward_icon at 21 (70, 30, 226x165), animated", Output(() => game.ShowVideoIcon()));
        Assert.True(TouchAt(100, 100, TouchPhase.Began));
        game.HiddenVideoIcon();
        Assert.False(TouchAt(100, 100, TouchPhase.Began));
    }

    [Fact]
    public void VideoIconCheckIsFalseOutsideTheIconOrPastTheTouchsBeginning()
    {
        // This icon spans 10 to 30 on both axes. So x = 100 misses it, (15, 15) hits it but in the
        // Moved phase, and an empty touch list has nothing to check.
        game.ShowVideoIcon("icon", "1", 10, 10, 20, 20, false);
        Assert.False(TouchAt(100, 15, TouchPhase.Began));
        Assert.False(TouchAt(15, 15, TouchPhase.Moved));
        Input.touches = new UnityEngine.Touch[0];
        Assert.False(game.CheckInVideoIconArea());
        // The icon state is static, so hiding it here keeps it from leaking into the other tests.
        game.HiddenVideoIcon();
    }

    [Fact]
    public void MoreGamesExitDialogAndBanner()
    {
        Assert.Contains("[ad SDK] more games page: moregame", Output(() => game.MoreGame()));
        Assert.Contains("[ad SDK] exit dialog: Are you sure exit game?", Output(() => game.ExitGame()));
        Assert.Contains("+++ ShowBanner: top", Output(() => game.ShowBanner("top")));
        Assert.Equal("", Output(() => game.CloseBanner()));
    }

    [Fact]
    public void PaymentRunsTheCallbackOnceWhenPaid()
    {
        string result = null;
        Action<int, string> record = (payid, payStr) => result += payid + ":" + payStr + ";";
        // With paid set, the stub answers "1,payid,payStr", which lets the callback run. The
        // finally block clears the flag so the other tests get unpaid answers again.
        OffPayApi.paid = true;
        try
        {
            AdPayCallback.Instance.SetCallback(record);
            game.Pay(7, "gems");
            // No callback is set for this charge, because the previous one was cleared after it
            // ran once. So nothing is recorded for 8.
            game.Pay(8, "gems");
            AdPayCallback.Instance.SetCallback(record);
            // The one-argument charge passes an empty payStr, which gives "9:" in the result.
            game.Pay(9);
        }
        finally
        {
            OffPayApi.paid = false;
        }
        Assert.Equal("7:gems;9:;", result);
    }

    [Fact]
    public void UnpaidZeroOrEmptyAnswersRunNoCallback()
    {
        bool ran = false;
        AdPayCallback.Instance.SetCallback((payid, payStr) => ran = true);
        // These answers are "0,7,gems", an empty pay answer, "0" and an empty video answer. No
        // callback runs for any of them.
        game.Pay(7, "gems");
        UnityPlayer.UnitySendMessage("PayCallback", "handleResult", "");
        AdVedioCallBack.Instance.SetCallback(() => ran = true);
        UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "0");
        UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "");
        Assert.False(ran);
    }

    [Fact]
    public void DailyBonusIsClaimedOncePerDay()
    {
        int count = game.GetBonusCount();
        game.SetBonusCount();
        Assert.Equal(count + 1, game.GetBonusCount());
        Assert.False(game.IsNextDay());
        // Writing yesterday's time in DateTime.ToString form under the bonus key makes IsNextDay
        // read true again.
        PlayerPrefs.SetString("LastBonusDataTime", DateTime.Now.AddDays(-1).ToString());
        Assert.True(game.IsNextDay());
        double toMidnight = (DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
        // The remaining seconds run to the next local midnight, checked within one second either
        // way.
        Assert.InRange(game.RemainSeconds(), toMidnight - 1, toMidnight + 1);
    }

    [Fact]
    public void PurchaseFlagsAreKeptPerKindAndIndex()
    {
        game.AddCashPurchaseTimes(3);
        // The second add still reads back as 1, so each index keeps a flag, not a count. The three
        // kinds also keep their indexes apart.
        game.AddCashPurchaseTimes(3);
        game.AddGoldPurchaseTimes(4);
        game.AddPackagePurchaseTimes(5);
        Assert.Equal(new[] { 1, 0, 1, 0, 1, 0 }, new[] {
            game.GetCashPurchaseTimes(3), game.GetCashPurchaseTimes(4),
            game.GetGoldPurchaseTimes(4), game.GetGoldPurchaseTimes(5),
            game.GetPackagePurchaseTimes(5), game.GetPackagePurchaseTimes(3) });
    }
}
