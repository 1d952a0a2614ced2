using System;

namespace CarromHost
{
    /// <summary>Starts the game at the scene named on the command line, else at level 0, and reads commands from standard input.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Host host = new Host();
            host.Start(args.Length > 0 ? args[0] : null);
            string line;
            while (!host.Quit && (line = Console.ReadLine()) != null) host.Run(line);
        }
    }
}
