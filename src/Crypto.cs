namespace WarehousePro_1C
{
    class Crypto
    {
        /// <summary>
        /// The App.config values are encrypted with XMLHelper.SimpleEncrypt, a stream cipher that
        /// is its own inverse, so applying it again gives the plain text back.
        /// </summary>
        public static string DecryptText(string text)
        {
            return XMLHelper.SimpleEncrypt(text);
        }
    }
}
