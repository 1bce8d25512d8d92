/*
 * Lazily created singleton that forwards ad and payment calls to two Android Java classes, passing
 * the current Unity activity where the Java method takes it. Init fetches the classes and the
 * activity, starts both Java sides, and creates the two named callback GameObjects whose names it
 * hands to Java. The remaining methods show ads, icons and dialogs, start charges, and keep
 * daily-bonus and purchase records in PlayerPrefs.
 */
using System;
using UnityEngine;

public class Evledex4Unity
{
    private readonly string AndroidAdClassName = "com.offsdk.OffSdkApi";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";

    private readonly string AndroidPayClassName = "com.off.OffPaySdk2.OffPayApi";

    #region userApi
    private static Evledex4Unity mInstance;
    //渠道类
    private AndroidJavaClass mAndroidAdClass;
    //支付类
    private AndroidJavaClass mAndroidPayClass;
    //角色类
    private AndroidJavaObject mAndroidGameObj;
    //unity主类
    private AndroidJavaObject mActivity;

    public static Evledex4Unity Instance
    {
        get
        {
            // Creation and Init happen only on the first access; every later access returns the
            // same object.
            if (mInstance == null)
            {
                mInstance = new Evledex4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    private void Init()
    {
        if (null == mAndroidAdClass)
        {
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
        }
        if (null == mAndroidPayClass)
        {
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }

        if (null == mActivity)
        {
            // The UnityPlayer class handle is disposed in finally even if reading currentActivity
            // throws; only the activity object is kept.
            AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName);
            try
            {
                mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            finally
            {
                if (jc != null)
                    jc.Dispose();
            }
        }

        if (mAndroidAdClass != null && mActivity != null)
        {
            mAndroidAdClass.CallStatic("init", mActivity);
        }
        if (mAndroidPayClass != null && mActivity != null)
        {
            mAndroidPayClass.CallStatic("onCreate", mActivity);
        }
        /////////-------------视频回调-------
        GameObject callbackObj = new GameObject();
        callbackObj.name = "AdVedioCallBack";
        //渠道设置回调OBJ
        SetHandleName(callbackObj.name);
        callbackObj.AddComponent<AdVedioCallBack>();
        
        //支付设置回调OBJ
        GameObject payCallbackObj = new GameObject();
        payCallbackObj.name = "PayCallback";

        if (mAndroidPayClass != null)
        {
            // Unlike the ad class at SetHandleName, the pay class receives the name without the
            // activity.
            mAndroidPayClass.CallStatic("setHandleName", payCallbackObj.name);
        }
        
        payCallbackObj.AddComponent<AdPayCallback>();
    }

    private void SetHandleName(string name)
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    //展示Banner
    //参数 广告位的id
    public void ShowBanner(string position)
    {
        Debug.Log("+++ ShowBanner: " + position);
    }

    //关闭Banner
    public void CloseBanner()
    {
    }

	/// <summary>
	/// Kept only on the C# side; it is set and cleared by ShowVideoIcon and HiddenVideoIcon and
	/// checked by CheckInVideoIconArea.
	/// </summary>
	private bool isShowVideoIcon = false;

	public void ShowFullScreenAd(string type){
		Debug.Log ("+++ ShowFullScreenAd: " + type);
		// Type "10" does not call Java directly. It goes through AdVedioCallBack's four-second
		// coroutine, which ends in ShowFirst with the same type.
		if (type == "10") {
			AdVedioCallBack.Instance.DelayShow ();
		} else {
			mAndroidAdClass.CallStatic ("showFullAd", mActivity, type);
		}
	}

	public void ShowFirst(){
		Debug.Log ("+++ ShowFirst: ");
		mAndroidAdClass.CallStatic ("showFullAd", mActivity, "10");
	}

	public void ShowVideoAd(string type){
		Debug.Log ("+++ ShowVideoAd: " + type);
        
		mAndroidAdClass.CallStatic ("showVideo", mActivity, type);
	}

	public void MoreGame(){        
		mAndroidAdClass.CallStatic ("MoreGame", mActivity, "moregame");
	}

	public void ExitGame(){
		if (mAndroidAdClass != null) {
			Debug.Log ("+++ ExitGame: ");
			mAndroidAdClass.CallStatic ("showExitDialog", mActivity, "Are you sure exit game?");
		}
	}

	public void Toast(string msg){
		Debug.Log ("+++ Show Toast:" + msg);
		mAndroidAdClass.CallStatic ("showAlertDialog", msg);
	}

	//播放视频广告成功后获得双倍奖励提示
	//@param cash 当前奖励的数目
	public void ShowVideoRewardDlg(int cash)
	{
		// The message shows double the given amount; for example, cash 50 shows "Gold: 100".
		String msg = string.Format("Congratulations! Get a double rewards, Gold: {0}", cash * 2);
		Toast(msg);
	}

	//展示视频入口
	//@param imgName 入口图片名
	//@param position 展示位置
	//@param x,y 入口图片坐标
	//@param w,h 入口图片宽高
	//@param animation 是否展示动画
	public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
	{
		Debug.Log ("+++ ShowVideoIcon");
		isShowVideoIcon = true;
		mAndroidAdClass.CallStatic ("showVideoIcon", imgName, position, x, y, w, h, animation);
	}

	//隐藏视频入口
	public void HiddenVideoIcon()
	{
		Debug.Log ("+++ HiddenVideoIcon");
		isShowVideoIcon = false;
		mAndroidAdClass.CallStatic ("hiddenVideoIcon");
	}

	//展示视频图标入口，具体参数由游戏自身实现
	public void ShowVideoIcon()
	{
		// Fixed image name, position code and rectangle for the double-reward icon.
		ShowVideoIcon("doublereward_icon", "21", 70, 30, 226, 165, true);
	}

	//检查视频登入的触控入口
	//return true为在点击区域
	public bool CheckInVideoIconArea()
	{
		// When the icon is hidden, Java is not asked. Only the first touch, in its Began phase, is
		// checked, with its screen coordinates passed as floats.
		if (!isShowVideoIcon) {
			return false;
		}
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
			float x = Input.GetTouch (0).position.x;
			float y = Input.GetTouch (0).position.y;
			bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
			Debug.Log ("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
			return flag;
		} else {
			return false;
		}
	}

	public void Pay(int payid)
	{
		// Both Pay overloads do nothing when the pay class was not obtained.
		if (mAndroidPayClass != null) {
            Debug.Log("+++ pay id: " + payid);
            mAndroidPayClass.CallStatic("doCharge", payid);
		}
	}

    public void Pay(int payid, string payStr)
	{
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
	}

	public int GetBonusCount(){
		return PlayerPrefs.GetInt ("BonusCount", 0);
	}

	public bool IsNextDay(){
		DateTime nowTime = System.DateTime.Now;
		string lastTime = PlayerPrefs.GetString ("LastBonusDataTime", "");

		// With no stored time, which is the case before the first SetBonusCount, the bonus counts
		// as available.
		if (lastTime.Equals ("")) {
			return true;
		} else {
			// The stored text comes from DateTime.ToString() in SetBonusCount and is read back
			// with DateTime.Parse.
			var oldTime = DateTime.Parse (lastTime);
			// Compares year, month and day, so the same date one year later counts as a new day.
			if ((nowTime.Year == oldTime.Year) && (nowTime.Month == oldTime.Month) && (nowTime.Day == oldTime.Day)) {
				return false;
			} else {
				return true;
			}
		}
	}

	public void SetBonusCount(){
		Debug.Log ("+++  SetBonusCount");
		DateTime nowTime = System.DateTime.Now;
		// Stamping the current time makes IsNextDay return false for the rest of today; BonusCount
		// grows by one with each call and is never reset here.
		PlayerPrefs.SetString ("LastBonusDataTime", nowTime.ToString());
		int count = PlayerPrefs.GetInt ("BonusCount", 0);
		count++;
		PlayerPrefs.SetInt ("BonusCount", count);
	}

	public int RemainSeconds(){
		DateTime nowTime = System.DateTime.Now;
		// This gives the seconds until midnight. At 23:59:59 it gives 0 + 0 + 1 = 1; at 00:00:00
		// it gives 82800 + 3540 + 60 = 86400.
		return (23 - nowTime.Hour) * 3600 + (59 - nowTime.Minute) * 60 + (60 - nowTime.Second);
	}

	public int GetCashPurchaseTimes(int index){
		Debug.Log ("+++ GetCashPurchaseTimes: " + index);
		// Each index has its own key; for example, index 3 reads "CashPurchaseTimes3".
		return PlayerPrefs.GetInt ("CashPurchaseTimes" + index, 0);
	}

	public int GetGoldPurchaseTimes(int index){
		Debug.Log ("+++ GetGoldPurchaseTimes: " + index);
		return PlayerPrefs.GetInt ("GoldPurchaseTimes" + index, 0);
	}

	public int GetPackagePurchaseTimes(int index){
		Debug.Log ("+++ GetPackagePurchaseTimes: " + index);
		return PlayerPrefs.GetInt ("PackagePurchaseTimes" + index, 0);
	}

	public void AddCashPurchaseTimes(int index){
		Debug.Log ("+++ AddCashPurchaseTimes: " + index);
		// The key is set to 1 rather than incremented, so GetCashPurchaseTimes returns 1 after one
		// call or after many.
		PlayerPrefs.SetInt("CashPurchaseTimes" + index, 1);
	}

	public void AddGoldPurchaseTimes(int index){
		Debug.Log ("+++ AddGoldPurchaseTimes: " + index);
		PlayerPrefs.SetInt("GoldPurchaseTimes" + index, 1);
	}

	public void AddPackagePurchaseTimes(int index){
		Debug.Log ("+++ AddPackagePurchaseTimes: " + index);
		PlayerPrefs.SetInt("PackagePurchaseTimes" + index, 1);
	}
    #endregion
}
