// The start: loads a scene (Title unless one is named), reads typed commands from standard input and saves at the end.
using System;

namespace Player
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var terminal = new Terminal(Console.Out);
            terminal.Run("load " + (args.Length > 0 ? args[0] : "Title"));
            string line;
            while ((line = Console.ReadLine()) != null && terminal.Run(line)) { }
            UnityEngine.PlayerPrefs.Save(); // as Unity saves when the application quits
        }
    }
}
