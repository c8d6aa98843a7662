using System;

namespace ZenleVo
{
    public static class cEncrypt
    {
        /// <summary>
        /// The code passes this its hidden strings. By this project's rule they are not decoded in this
        /// build and no decoder is written, so every call throws.
        /// </summary>
        public static string DESDecryptString(string Encrypted)
        {
            throw new NotSupportedException("Hidden strings are not decoded in this build.");
        }
    }
}
