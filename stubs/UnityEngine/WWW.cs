// Stand-in for the Unity engine: WWW and WWWForm, an HTTP GET or form POST run in the background.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	// A coroutine that yields one resumes when isDone.
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient s_Client = new HttpClient();

		byte[] m_Bytes = new byte[0];
		string m_strUrl;
		string m_Error;
		volatile bool m_IsDone;
		Task m_Task;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			m_strUrl = url;
			m_Task = Task.Run(() => Request(url, form));
		}

		async Task Request(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null
					? await s_Client.GetAsync(url)
					: await s_Client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields));
				m_Bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode)
					m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
			m_IsDone = true;
		}

		// Frames are simulated, so a request ends within the frame that first asks (10 s at most).
		public bool isDone { get { m_Task.Wait(10000); return m_IsDone; } }

		public override bool keepWaiting { get { return !isDone; } }

		// Null on success.
		public string error { get { return m_Error; } }

		public byte[] bytes { get { return m_Bytes; } }

		// Sound is not shipped: a blank clip named after the file in the url.
		public AudioClip GetAudioClip(bool threeD, bool stream)
		{
			return (AudioClip)Resources.Blank(typeof(AudioClip), System.IO.Path.GetFileNameWithoutExtension(m_strUrl));
		}

		// The body as UTF-8; a byte-order mark the server sent stays as the first character.
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
	}
}
