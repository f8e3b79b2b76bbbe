namespace Fsdk
{
    internal static class Git
    {
        /// <summary>
        /// The command that runs Git.
        /// </summary>
        internal static readonly string gitCommand = "git";
    }
}
