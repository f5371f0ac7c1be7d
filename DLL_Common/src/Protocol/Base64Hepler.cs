/*
 * Converts text to and from Base64 by way of a byte encoding, which is UTF-8 unless the caller
 * supplies another.
 */
using System;
using System.Text;

namespace DLL_Common.Protocol
{
    public class Base64Hepler
    {
        public static String Encoding(string EncodingText, System.Text.Encoding oEncoding=null)
        {
            // Both directions must use the same encoding or the decoded text will not match. Under
            // UTF-8, "A" becomes the byte 0x41, which encodes to "QQ==".
            if (oEncoding==null)
                oEncoding= System.Text.UTF8Encoding.UTF8;
            byte[] bycontent = oEncoding.GetBytes(EncodingText);
            string base64str = Convert.ToBase64String(bycontent);
            return base64str;
        }
        public static String Decoding(string DecodingText, System.Text.Encoding oEncoding = null)
        {
            if (oEncoding == null)
                oEncoding = System.Text.UTF8Encoding.UTF8;
            // Convert.FromBase64String throws FormatException when the input is not valid Base64.
            byte[] bytes = Convert.FromBase64String(DecodingText);
            string result = oEncoding.GetString(bytes);
            return result;
        }
    }
}
