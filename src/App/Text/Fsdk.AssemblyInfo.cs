using System;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyTitle("Fsdk")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Author")]
[assembly: AssemblyProduct("fsdk")]
[assembly: AssemblyCopyright("Copyright © Example Author 2019")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

namespace App.Text
{
    internal static class SharedRandom
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int Tally;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Random Generator;

        static SharedRandom()
        {
            string command = Fsdk.Git.gitCommand;
            Generator = new System.Random();
        }
    }
}
