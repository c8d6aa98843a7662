namespace ZenleVo
{
    public static class cString
    {
        /// <summary>
        /// The text after the first Start up to the next End; "" when either is missing.
        /// </summary>
        public static string StrGetBetween(string Text, string Start, string End)
        {
            int from = Text.IndexOf(Start, System.StringComparison.Ordinal);
            if (from < 0)
                return "";
            from += Start.Length;
            int to = Text.IndexOf(End, from, System.StringComparison.Ordinal);
            if (to < 0)
                return "";
            return Text.Substring(from, to - from);
        }
    }
}
