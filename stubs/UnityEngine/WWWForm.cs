// Stand-in for Unity's UnityEngine.WWWForm (the engine is not to be had here): the fields of a multipart post.
using System.Net.Http;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly MultipartFormDataContent content = new MultipartFormDataContent();

		public void AddField(string fieldName, string value) { content.Add(new StringContent(value), fieldName); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			ByteArrayContent part = new ByteArrayContent(contents);
			part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType);
			content.Add(part, fieldName, fileName);
		}
	}
}
