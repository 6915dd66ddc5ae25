/*
 * Checks the running build's bundle version and coupon names against a web server, and adds
 * WebClient and FTP helpers for moving small files. GetServerVersion starts a coroutine that posts
 * CurrentBundleVersion.version_sha1. The reply reaches CheckVersionResult, which stores the text,
 * records any network failure and raises the flag that GetVersion reports; CheckBundleVersion is
 * then meaningful. CheckCoupon(name) works the same way, holding CheckCoupon() true until the
 * coupon reply arrives. The file helpers save under Application.persistentDataPath or upload local
 * files, and mostly report what they get by logging.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Net;

public static class CurrentBundleVersion
{
	/// <summary>
	/// RequestVersionInfo sends only version_sha1.
	/// </summary>
	public static readonly string version = "101030064";
	public static readonly string version_sha1 = "36b340eafebcbb694f4197d6381fef76d83127e9";
}

public class BundleVersionChecker : MonoBehaviour 
{
	/// <summary>
	/// The request coroutines report Failed for a transport error or an empty body, and OK with the
	/// body otherwise.
	/// </summary>
	public enum ReturnCode
    {
        Error = 0,
        OK = 1,
		Failed = -1
    }

    const string ClassName = "CurrentBundleVersion";

    const string TargetCodeFile = "Assets/_Script/Config/CurrentBundleVersion.cs";


	/// <summary>
	/// Callback shape for both request coroutines: a code plus either the response body or a fixed
	/// error message.
	/// </summary>
	public delegate void OnNetResult(ReturnCode code, string result);

	public string GameURL = "http://203.0.113.10:5080/";
	public string versionPage = "version/version.php";
	public string couponPage = "version/coupon.php";

    //FTP 주소
    string FtpUrl = "ftp://203.0.113.10:5100/";

    string versionFile = "version.txt";
    string couponListFile = "couponlist.txt";

    string couponFolder = "coupon";

    string strUserName = "YOUR_FTP_USER";
    string strPass = "YOUR_FTP_PASSWORD";

    /// <summary>
    /// Holds the server's reply text, or "FALSE" after a failed request; CheckBundleVersion
    /// compares it with "TRUE".
    /// </summary>
    string strServerVersion = string.Empty;
    string strVersionFileName = string.Empty;

    /// <summary>
    /// Callers poll these through CheckCoupon() and GetVersion() to learn whether a request is
    /// pending or finished.
    /// </summary>
    bool bCheckCoupon = false;
    bool bGetVersion = false;

    /// <summary>
    /// Set when the last version request failed; CheckBundleVersion then returns true, so a network
    /// failure counts as a pass.
    /// </summary>
    bool bNetError = false;

    public bool CheckCoupon()
    {
        return bCheckCoupon;
    }

    public bool GetVersion()
    {
        return bGetVersion;
    }

	/// <summary>
	/// Resets the stored version to "FALSE" first, so a failure leaves no stale reply. GetVersion
	/// turns true on success and failure alike, so callers read CheckBundleVersion afterwards.
	/// </summary>
	public void CheckVersionResult( ReturnCode code, string result )
	{
		strServerVersion = "FALSE";

		if (code == ReturnCode.OK) {
			strServerVersion = result;
		} else {
            bNetError = true;
        }

		bGetVersion = true;

        _Debug.Log(result);
	}

	/// <summary>
	/// Clears both status flags before sending, so a poll of GetVersion during the wait sees false.
	/// </summary>
	public IEnumerator RequestVersionInfo( OnNetResult callback )
    {
		WWWForm form = new WWWForm();
		form.AddField("version", CurrentBundleVersion.version_sha1);

        bGetVersion = false;
        bNetError = false;

        WWW www = new WWW(GameURL+versionPage, form);
        yield return www;

            if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
            {
                string errmsg = "Network communication error.";
                if (callback != null)
                    callback(ReturnCode.Failed, errmsg);
            }
            else {
                if (callback != null)
                    callback(ReturnCode.OK, www.text);
            }
    }

	/// <summary>
	/// Starts the version check; the result arrives later through CheckVersionResult.
	/// </summary>
	public void GetServerVersion()
    {
		StartCoroutine( RequestVersionInfo( CheckVersionResult) );		
    }

	/// <summary>
	/// Clears the pending flag whatever the code; the reply text is only logged.
	/// </summary>
	public void result_CheckCoupon( ReturnCode code, string result )
	{
		string strCode = code.ToString();

		bCheckCoupon = false;

		_Debug.Log("Result Check coupon : ( " + result + " ) - ReturnCode ( " + strCode + " )" );
	}

	/// <summary>
	/// Follows the same pattern as RequestVersionInfo but sends the coupon name as field "cfname";
	/// it sets no flags itself.
	/// </summary>
	public IEnumerator RequestCheckCoupon( OnNetResult callback, string strCouponName )
	{
		WWWForm form = new WWWForm();
		form.AddField("cfname", strCouponName);

		WWW www = new WWW(GameURL+couponPage, form);
		yield return www;
		
		if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
		{
			string errmsg = "Network communication error.";
			if (callback != null)
				callback(ReturnCode.Failed, errmsg);
		}
		else {
			if (callback != null)
				callback(ReturnCode.OK, www.text);
		}
	}

	/// <summary>
	/// The flag is set before the coroutine starts, so CheckCoupon() reads true until
	/// result_CheckCoupon clears it.
	/// </summary>
	public void CheckCoupon( string strCouponName )
	{
		bCheckCoupon = true;	
		StartCoroutine( RequestCheckCoupon( result_CheckCoupon, strCouponName) );	
	}

	/// <summary>
	/// Example: a reply of "true" or "TRUE" returns true, as does a failed request; "FALSE", any
	/// other text, or no request yet (empty string) returns false.
	/// </summary>
	public bool CheckBundleVersion()
    {
		if (bNetError)
			return true;


        if (strServerVersion.Equals("TRUE",System.StringComparison.OrdinalIgnoreCase))
			return true;
		     

		return false;
    }

	/// <summary>
	/// Overwrites TargetCodeFile with a regenerated class. Errors from generating or writing the
	/// text are logged, and the path is returned either way.
	/// </summary>
	string CreateNewBuildVersionClassFile( string bundleVersion )
    {
        using (StreamWriter outfile = new StreamWriter(TargetCodeFile, false))
        {
            try
            {
	            string classText = GenerateCode(bundleVersion);
                outfile.WriteLine("{0}", classText);
            }
            catch (Exception e)
            {
                string msg = " threw:\n" + e.ToString();
				_Debug.LogError (msg);
            }
        }

        return TargetCodeFile;
    }

	/// <summary>
	/// Example: "101" yields a static class with one field, version = "101"; no version_sha1 field
	/// is emitted.
	/// </summary>
	string GenerateCode( string bundleVersion)
    {
        string str = "public static class CurrentBundleVersion\n{\n";
		str += string.Format("\tpublic static readonly string version = \"{0}\";", bundleVersion);
		str += "\n}\n";
		
        return str;
    }

	/// <summary>
	/// Clears the version flag and starts an async download of the version file;
	/// DownloadFileCompleted logs the outcome.
	/// </summary>
	public void GetVersionInfo()
    {
        bGetVersion = false;

        _Debug.Log("GetVersionInfo : " + versionFile );
        DownloadFile(versionFile);	
    }

    void DownloadFile( string strFileName )
    {
        //WebClient 메소드를 사용한다.
        WebClient client = new WebClient();

        //다운로드가 완료되면 자동으로 실행될 메소드 
        client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DownloadFileCompleted);

        // Remembered so the completion handler checks the same local path once the download ends.
        strVersionFileName = Application.persistentDataPath + "/" + strFileName;

        //파일을 다운로드하는 메소드.. 
        client.DownloadFileAsync(new Uri(FtpUrl + "version/" + strFileName), Application.persistentDataPath + "/" + strFileName);
    }

    /// <summary>
    /// Success is judged only by the file existing; on an error only the closing message is logged.
    /// </summary>
    void DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
        _Debug.Log("DownloadFileCompleted..." + e.ToString());
        //다운로드가 성공하면 FileInfo 클래스로 다운된 파일정보를 가져온 뒤 
        //Exists 속성을 이용해 다운로드 여부 판정..단순히 파일의 존재여부만 판단한다.
        if (e.Error == null)
        {
            FileInfo info = new FileInfo(strVersionFileName);
            if (info.Exists)
            {
                _Debug.Log("DownloadFile : Success..."); 
            }
            else
            {
                _Debug.Log("DownloadFile : Failed...");
            }
        }

        _Debug.Log("DownloadFileCompleted... End...");
    }


    /// <summary>
    /// Creates a local file holding the current time text, then uploads it into the coupon folder
    /// with the stored login. FileMode.CreateNew throws if that file already exists.
    /// </summary>
    public void CreateCouponFile( string strFileName )
    {
        System.IO.FileStream fileStream = new FileStream(strFileName, FileMode.CreateNew);

        WebClient client = new WebClient();

        string contents = DateTime.Now.ToString();
        byte[] bytesData = Encoding.UTF8.GetBytes(contents);

        fileStream.Write(bytesData, 0, bytesData.Length);
        fileStream.Close();

        client.Credentials = new NetworkCredential(strUserName, strPass);
        client.UploadFileCompleted += new UploadFileCompletedEventHandler(result_UploadFileCompletedEvent);

        Uri uri = new Uri("ftp://203.0.113.10:5100/coupon/" + strFileName);

        client.UploadFile(uri, strFileName);
    }

    //웹을 통해 File을 Download
	public void DownloadData( string strAddress )
    {
        WebClient client = new WebClient();
        client.Credentials = new NetworkCredential("anonymous", "support@support.example");

        Uri target = new Uri(strAddress);
        
 
        if (target.Scheme != Uri.UriSchemeFtp)
        {
            _Debug.Log("DownloadData : Failed...");   
            return;
        }
        
        _Debug.Log("DownloadData : " + target.ToString());

        try
        {
            byte[] oldData = client.DownloadData(target.ToString());

            string contents = System.Text.Encoding.UTF8.GetString(oldData);

            _Debug.Log(contents);
        }
        catch (WebException wex)
        {
            _Debug.Log(wex.ToString());
        }
    }


    //view the result download data.
	public void Result_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
    {
        // Marks the version as received and stores the decoded download body as the server
        // version.
        bGetVersion = true;

        byte[] oldData = e.Result;
        strServerVersion = System.Text.Encoding.UTF8.GetString(oldData);        
    }

    public void CheckCouponFile()
    {
        // This address is built only for the log line; the listing comes from CheckFileList.
        string strAddress = (FtpUrl + couponListFile);
        _Debug.Log("CheckCouponFile : " + strAddress );

        CheckFileList();
        
    }

    public void CheckFileList()
    {
        // Logs each name that directoryListSimple returns for the coupon folder.
        FtpClient client = new FtpClient(FtpUrl, strUserName, strPass);

        string [] strList = client.directoryListSimple(couponFolder);

        for (int i = 0; i < strList.Length; i++)
        {
            _Debug.Log(strList[i]);  
        }

    }

    //DATA UPLOAD
    public void UploadDataInBackground2(string address)
    {
        // Posts the current time text to the address asynchronously;
        // result_UploadDataCompletedEvent prints the reply.
        WebClient client = new WebClient();
        
        Uri target  = new Uri(address); 

        string  contents = DateTime.Now.ToString();
        byte[]  bytesData = Encoding.UTF8.GetBytes(contents);
        string strRequest = "POST";
        client.UploadDataCompleted += new UploadDataCompletedEventHandler(result_UploadDataCompletedEvent);
        client.UploadDataAsync(target, strRequest, bytesData);
    }

    /// <summary>
    /// The upload handlers decode e.Result as UTF-8 and write it to the console.
    /// </summary>
    public void result_UploadFileCompletedEvent(object sender, UploadFileCompletedEventArgs e)
    {
        byte[] oldData = e.Result;
        string data = Encoding.UTF8.GetString(oldData);
        Console.WriteLine(data);
    }

	public void result_UploadDataCompletedEvent(object sender, UploadDataCompletedEventArgs e)
    {
        byte[] oldData = e.Result;
        string data = Encoding.UTF8.GetString(oldData);
        Console.WriteLine(data);
    }

    //DATA DOWNLOAD
    public void request_DownloadProgressChange()
    {
    }

    /// <summary>
    /// Takes upload-data event args and decodes e.Result the same way as the upload handlers.
    /// </summary>
    public void request_DownloadFileCompleted(object sender, UploadDataCompletedEventArgs e)
    {
        byte[] oldData = e.Result;
        string data = Encoding.UTF8.GetString(oldData);
        Console.WriteLine(data);
    }

    public void FtpUpLoad()
    {
    }
}
