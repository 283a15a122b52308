// The start: `dotnet run --project example [prefs-file]` loads the menu and reads commands.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "prefs.txt");
            Host.Start();
            Host.Run(Console.In, Console.Out);
        }
    }
}
