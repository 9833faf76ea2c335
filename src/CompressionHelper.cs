using System.IO;
using ICSharpCode.SharpZipLib.Zip;

// Packs bytes as a zip archive of one entry.
public static class CompressionHelper
{
	public static byte[] Compress(byte[] data)
	{
		MemoryStream output = new MemoryStream();
		using (ZipOutputStream zip = new ZipOutputStream(output))
		{
			zip.PutNextEntry(new ZipEntry("record.wav"));
			zip.Write(data, 0, data.Length);
			zip.CloseEntry();
		}
		return output.ToArray();
	}
}
