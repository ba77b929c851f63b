namespace Fenratro.Utility
{
    public static class StringTool
    {
        /// <summary>
        /// The table form of text writes a line break as the two characters \n, so one table row
        /// stays on one line. toTable turns line breaks back into that form.
        /// </summary>
        public static string Replace(string text, bool toTable)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return toTable ? text.Replace("\n", "\\n") : text.Replace("\\n", "\n");
        }
    }
}
