namespace Fsdk
{
    internal static class Misc
    {
        /// <summary>
        /// A static field, not a const, so that reading it runs this class's static initialization.
        /// </summary>
        internal static readonly string SqlReadOnlyGroupName = "sqlreadonly";
    }
}
