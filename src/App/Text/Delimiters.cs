namespace App.Text
{
    internal static class Delimiters
    {
        internal static readonly string[] Separators;
        internal static int Position;
        static Delimiters()
        {
            var c = new[] { "\t" };
            Separators = c;
            // Reading this field makes Fsdk.Misc run its static initialization first.
            var b = Fsdk.Misc.SqlReadOnlyGroupName;
        }
    }
}
