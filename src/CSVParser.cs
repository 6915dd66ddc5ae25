using UnityEngine;

/// <summary>
/// Base of the CSV tables: LoadFile reads Resources/Table/&lt;name&gt;.csv and hands each row, split
/// at the commas, to Parse. There is no header row; empty lines are skipped.
/// </summary>
public abstract class CSVParser
{
	public abstract void Parse(string[] inputData);

	protected void LoadFile(string strFile)
	{
		TextAsset pAsset = Resources.Load<TextAsset>("Table/" + strFile);
		if (pAsset == null)
		{
			_Debug.LogError("CSVParser LoadFile Fail : " + strFile);
			return;
		}

		string[] arrLines = pAsset.text.Split('\n');
		for (int i = 0; i < arrLines.Length; ++i)
		{
			string strLine = arrLines[i].TrimEnd('\r');
			if (strLine.Length == 0)
				continue;

			Parse(strLine.Split(','));
		}
	}
}
