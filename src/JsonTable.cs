using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Base of the JSON tables: ReadJSON reads Resources/Table/&lt;name&gt; into m_jsonData; a subclass
/// points JsonTemp at one entry and reads its fields with GetDataValue and GetDataStr.
/// </summary>
public class JsonTable
{
	protected JsonData m_jsonData;
	protected JsonData JsonTemp;
	protected int JsonIndex;

	protected bool ReadJSON(string strFile)
	{
		TextAsset pAsset = Resources.Load<TextAsset>("Table/" + strFile);
		if (pAsset == null)
		{
			_Debug.LogError("JsonTable ReadJSON Fail : " + strFile);
			return false;
		}

		m_jsonData = JsonMapper.ToObject(pAsset.text);

		return true;
	}

	protected int GetDataValue(string strKey)
	{
		return Convert.ToInt32(JsonTemp[strKey].ToString());
	}

	protected string GetDataStr(string strKey)
	{
		return JsonTemp[strKey].ToString();
	}
}
