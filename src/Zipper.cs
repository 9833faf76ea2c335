/*
 * Converts a string to BZip2-compressed Base64 text and back. ZipString writes the character count
 * as a 4-byte BinaryWriter integer, then the BZip2 stream of the ASCII bytes, and Base64-encodes
 * the whole buffer. UnzipString decodes the text, reads that count and decompresses that many
 * bytes. Both sides use ASCII, so characters outside it do not survive.
 */
using System;
using System.Text;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

[Serializable]

public class Zipper
{
    public static string ZipString(string sBuffer)
    {
        MemoryStream stmInput = null;
        BZip2OutputStream bz2Out = null;

        try
        {
            stmInput = new MemoryStream();
            int intLen = sBuffer.Length;

            using (BinaryWriter sw = new BinaryWriter(stmInput, Encoding.ASCII))
            {
                sw.Write(intLen);
                bz2Out = new BZip2OutputStream(stmInput);
                bz2Out.Write(Encoding.ASCII.GetBytes(sBuffer), 0, sBuffer.Length);
                // Closing the BZip2 stream writes its final block, so this must happen before the
                // buffer is read.
                bz2Out.Close();
                string retVal = Convert.ToBase64String(stmInput.ToArray());
                stmInput.Close();
                sw.Close();
                return retVal;
            }
        }
        finally
        {
            // Disposing after Close is allowed, and it covers the paths where an exception skips
            // Close.
            if (bz2Out != null)
                bz2Out.Dispose();

            if (stmInput != null)
                stmInput.Dispose();
        }
    }

    public static string UnzipString(string compbytes)
    {    
        MemoryStream sInput = null;
        BZip2InputStream bz2In = null;

        try
        {
            sInput = new MemoryStream(Convert.FromBase64String(compbytes));

            using (BinaryReader sr = new BinaryReader(sInput, Encoding.ASCII))
            {
                // The prefix sizes the output buffer, since ASCII gives one byte per character.
                int intLen = sr.ReadInt32();
                bz2In = new BZip2InputStream(sInput);
                byte[] bytRet = new byte[intLen];
                bz2In.Read(bytRet, 0, bytRet.Length);
                bz2In.Close();
                sInput.Close();
                string retVal = Encoding.ASCII.GetString(bytRet);
                sr.Close();
                return retVal;
            }
        }
        finally
        {
            if (bz2In != null)
                bz2In.Dispose();

            if (sInput != null)
                sInput.Dispose();
        }
    }
}
