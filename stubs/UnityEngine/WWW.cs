// Stand-in for Unity's UnityEngine.WWW (the engine is not to be had here): real HTTP with .NET's HttpClient,
// which honours http_proxy; a coroutine that yields it waits until it is done.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> request;
		string failure;

		public WWW(string url, WWWForm form) { request = Post(url, form); }

		async Task<string> Post(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = await client.PostAsync(url, form.content);
				string body = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				return body;
			}
			catch (System.Exception e)
			{
				failure = e.Message;
				return "";
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }
		public string text { get { return isDone ? request.Result : ""; } }
	}
}
