/*
 * Static helpers for the game's web services. They cover blocking HTTP and file requests that
 * catch errors and return a fallback string, a rough email check, and a time-stamped code
 * encrypted with a key derived from fixed constants. GetCode builds on Encrypt; the request
 * methods do not depend on each other.
 */
using System;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Paris.Engine
{
    public static class WebServices
    {
        /// <summary>
        /// Base address of the web services (news and ticker updates): the PARIS_WEB_URL environment
        /// variable, or this machine when it is not set.
        /// </summary>
        public static readonly string URL = Environment.GetEnvironmentVariable("PARIS_WEB_URL") ?? "http://localhost:8080/";
        /// <summary>
        /// Password and salt from which Encrypt derives both key and IV, so equal input always
        /// encrypts to equal output.
        /// </summary>
        private const string PASS = "PASSWORD_PLACEHOLDER";
        private const string SALT = "SALT_PLACEHOLDER";

        public static bool LooksLikeAnEmail(string i_sEmail)
        {
            return i_sEmail.Contains("@") && i_sEmail.Contains(".");
        }

        /// <summary>
        /// Encrypts the UTF-16 text of value in CBC mode with zero padding and returns it as
        /// Base64. Key and IV are consecutive bytes from one Rfc2898DeriveBytes derivation. Sizes
        /// are in bits, so &gt;&gt; 3 converts them to bytes: a 256-bit AES key gives 32 bytes and
        /// a 128-bit block gives a 16-byte IV.
        /// </summary>
        public static string Encrypt<T>(string value) where T : SymmetricAlgorithm, new()
        {
            DeriveBytes rgb = new Rfc2898DeriveBytes(PASS, Encoding.Unicode.GetBytes(SALT));

            SymmetricAlgorithm algorithm = new T();

            algorithm.Mode = CipherMode.CBC;
            algorithm.Padding = PaddingMode.Zeros;

            byte[] rgbKey = rgb.GetBytes(algorithm.KeySize >> 3);
            byte[] rgbIV = rgb.GetBytes(algorithm.BlockSize >> 3);

            ICryptoTransform transform = algorithm.CreateEncryptor(rgbKey, rgbIV);

            using (MemoryStream buffer = new MemoryStream())
            {
                using (CryptoStream stream = new CryptoStream(buffer, transform, CryptoStreamMode.Write))
                {
                    using (StreamWriter writer = new StreamWriter(stream, Encoding.Unicode))
                    {
                        writer.Write(value);
                    }
                }

                // Read after the CryptoStream is disposed, because the final padded block is only
                // written when it closes; MemoryStream.ToArray still works once the stream is
                // closed.
                return Convert.ToBase64String(buffer.ToArray());
            }
        }

        public static string GetCode(string i_sEmail)
        {
            string sCode = String.Format("{0}{1:D2}", i_sEmail, TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).Minute);
            return Encrypt<AesManaged>(sCode);
        }

        /// <summary>
        /// Sends i_sPostData ASCII-encoded as a form POST to i_sUrl + i_sPath with a 15 s timeout
        /// and returns the response body. Any exception is printed to the console and '0' is
        /// returned, which callers cannot tell apart from a body of '0'.
        /// </summary>
        public static string PostRequest(string i_sUrl, string i_sPath, string i_sPostData)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(i_sUrl + i_sPath);
                request.Timeout = 15000;
                //Create POST data and convert it to a byte array.
                var encoding = new ASCIIEncoding();
                var byteArray = encoding.GetBytes(i_sPostData);

                //Set the request's method and content type.
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = byteArray.Length;

                using (var dataStream = request.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                }

                //Get the response.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (var r2 = new StreamReader(response.GetResponseStream()))
                {
                    return r2.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return "0";
        }

        /// <summary>
        /// Reads a resource through FileWebRequest, which WebRequest.Create yields for file URIs; a
        /// failure while getting or reading the response returns an empty string.
        /// </summary>
        public static string GetFileRequest(string i_sUrl, string i_sPath)
        {
            FileWebRequest request = (FileWebRequest)WebRequest.Create(i_sUrl + i_sPath);
            request.Timeout = 20000;
            //Set the request's method.
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";
            try
            {
                //Get the response.
                FileWebResponse response = (FileWebResponse)request.GetResponse();
                using (var r2 = new StreamReader(response.GetResponseStream()))
                {
                    return r2.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return "";
        }

        /// <summary>
        /// Works like PostRequest but sends a GET with a 20 s timeout and returns an empty string
        /// on failure.
        /// </summary>
        public static string GetRequest(string i_sUrl, string i_sPath)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(i_sUrl + i_sPath);
            request.Timeout = 20000;
            //Set the request's method.
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";
            try
            {
                //Get the response.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (var r2 = new StreamReader(response.GetResponseStream()))
                {
                    return r2.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return "";
        }

        public static string UUID = "";
    }
}
