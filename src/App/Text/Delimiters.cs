namespace App.Text
{
    internal static class Delimiters
    {
        internal static readonly string[] Separators;
        internal static int Position;
        /// <summary>
        /// Runs once before any member is first used, so Separators is set before it is read.
        /// </summary>
        static Delimiters()
        {
            // The array holds only a tab.
            Separators = new[] { "\t" };
            var b = Fsdk.Misc.SqlReadOnlyGroupName;
        }
    }
}
