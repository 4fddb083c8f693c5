/*
 * Wrappers over Uri.EscapeDataString and Uri.UnescapeDataString for percent-encoding strings, e.g.
 * a space becomes %20 and back.
 */
using System;

namespace WoS
{
    /// <summary>
    /// 网页相关工具类
    /// </summary>
    public static class WebUtility
    {
        /// <summary>
        /// 字符转义
        /// </summary>
        public static string EscapeString(string stringToEscape)
        {
            // A null argument throws ArgumentNullException.
            return Uri.EscapeDataString(stringToEscape);
        }
        /// <summary>
        /// 字符反转义
        /// </summary>
        public static string UnescapeString(string stringToUnescape)
        {
            return Uri.UnescapeDataString(stringToUnescape);
        }
    }
}
