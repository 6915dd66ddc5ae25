/*
 * Sends a coupon code and player name to a server page as a form POST inside a coroutine, then
 * turns the server's numeric reply into game actions. CheckCoupon(string, string) stores the code,
 * raises the in-progress flag and starts RequestCheckCoupon with result_CheckCoupon as its
 * callback. That callback clears the flag once it has handled the reply.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using LitJson;

public class CouponChecker : MonoBehaviour {
	public enum ReturnCode
	{
		Failed = -1,	// Check Network State
		Error = 0,
		OK = 1			// OK.
	}
	
	public delegate void OnNetResult( CouponChecker.ReturnCode code, string result );
	
	/// <summary>
	/// Set by CheckCoupon(string, string) and cleared at the end of result_CheckCoupon, so
	/// CheckCoupon() reports whether a request is still pending.
	/// </summary>
	private bool bCheckCoupon = false;
	private bool bGetVersion = false;
	private bool bNetError = false;

	public string GameURL = "http://203.0.113.10:5080/";
	public string couponPage = "version/coupon.php";

	private string strCouponCode = string.Empty;

	private const string ClassName = "CurrentBundleVersion";
	private const string TargetCodeFile = "Assets/_Script/Config/CurrentBundleVersion.cs";

	public bool CheckCoupon() { return bCheckCoupon; }
	public bool GetVersion() { return bGetVersion; }

	public void result_CheckCoupon( CouponChecker.ReturnCode code, string result )
	{
		string strCode = code.ToString();
		
		int iResult = 0;
		// The switch runs only for an OK code whose body parses as an integer. Network failures
		// and non-numeric replies both show message 98 and hide the coupon block. Integers not
		// listed below only clear the flag.
		if ( code == CouponChecker.ReturnCode.OK && int.TryParse(result, out iResult) )
		{
			switch(iResult)
			{
			case 100:
				// Passes strCouponCode, saved earlier by CheckCoupon, to CodeCheck rather than
				// anything taken from the reply.
				MyGameManager.GetGI().CodeCheck(strCouponCode);
				break;
			case 110:
				MyGameManager.GetGC().ShowMessageBox(1007, 93, 96);
				MyGameManager.GetGC().HideCouponBlock();
				break;
			case 120:
				MyGameManager.GetGC().ShowMessageBox(1007, 93, 95);
				MyGameManager.GetGC().HideCouponBlock();
				break;
			default:
				break;
			}
		}
		else
        {
			MyGameManager.GetGC().ShowMessageBox(1007, 93, 98);
			MyGameManager.GetGC().HideCouponBlock();
        }

		bCheckCoupon = false;
		_Debug.Log ("Result Check coupon : ( " + result + " ) - ReturnCode ( " + strCode + " )");
	}

	public IEnumerator RequestCheckCoupon( CouponChecker.OnNetResult callback, string strCouponName, string strPlayerName )
	{	
		WWWForm form = new WWWForm ();
		form.AddField ("cfname", strCouponName );
		form.AddField ("pname", strPlayerName );
		
		bGetVersion = false;
		
		WWW www = new WWW(GameURL + couponPage, form);
		
		yield return www;

		// An empty body is handled the same way as a transport error.
		if( !string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text) )
		{
			string errmsg = "Network communication error.";
			
			if( callback != null )
				callback( CouponChecker.ReturnCode.Failed, errmsg );
		}
		else
		{
			if( callback != null )
			{
				// Skips the first three bytes of the response before UTF-8 decoding. A body of
				// three leading bytes followed by "100" therefore becomes the text "100", which
				// result_CheckCoupon then parses.
				string strText = System.Text.Encoding.UTF8.GetString(www.bytes, 3, www.bytes.Length - 3);
				callback( CouponChecker.ReturnCode.OK, strText);
			}
		}
	}

	public void CheckCoupon(string strCouponName, string strPlayerName)
	{
		bCheckCoupon = true;
		strCouponCode = strCouponName;
		StartCoroutine(RequestCheckCoupon( new CouponChecker.OnNetResult(result_CheckCoupon), strCouponName, strPlayerName ));
	}
}
