// Stand-in for the FtpClient helper class: lists an FTP folder through .NET's FtpWebRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

public class FtpClient
{
	string m_strHost;
	string m_strUser;
	string m_strPass;

	public FtpClient(string strHost, string strUser, string strPass)
	{
		m_strHost = strHost;
		m_strUser = strUser;
		m_strPass = strPass;
	}

	// Names in the folder, one per line of the server's name list; empty when the listing fails.
	public string[] directoryListSimple(string strDirectory)
	{
		List<string> listName = new List<string>();
		try
		{
			FtpWebRequest pRequest = (FtpWebRequest)WebRequest.Create(new Uri(new Uri(m_strHost), strDirectory));
			pRequest.Credentials = new NetworkCredential(m_strUser, m_strPass);
			pRequest.Method = WebRequestMethods.Ftp.ListDirectory;
			using (FtpWebResponse pResponse = (FtpWebResponse)pRequest.GetResponse())
			using (StreamReader pReader = new StreamReader(pResponse.GetResponseStream()))
			{
				string strLine;
				while ((strLine = pReader.ReadLine()) != null)
				{
					listName.Add(strLine);
				}
			}
		}
		catch (Exception e)
		{
			UnityEngine.Debug.LogWarning("FtpClient : " + e.Message);
		}
		return listName.ToArray();
	}
}
