/*
 * Reads the options into HostOptions, starts a HostSession that writes to standard output, then
 * feeds it standard input one line at a time.
 */
using System;
using System.IO;

namespace Host
{
    /// <summary>
    /// Starts the game in the Init scene and reads one command a line from standard input.
    /// Options: --data DIR, --seed N, --offline.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new HostOptions();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // --data and --seed take the next argument as their value.
                    case "--data": options.DataPath = args[++i]; break;
                    case "--seed": options.Seed = int.Parse(args[++i]); break;
                    case "--offline": options.Offline = true; break;
                    default:
                        Console.Error.WriteLine("usage: Host [--data DIR] [--seed N] [--offline]");
                        // Any other argument prints the usage and exits with code 2.
                        return 2;
                }
            }

            var session = new HostSession(Console.WriteLine);
            session.Start(options);
            Console.WriteLine("Commands: look, click NAME, key NAME, wait SECONDS, quit");

            string line;
            // Stops at end of input, or once a command has ended the session.
            while (!session.Ended && (line = Console.ReadLine()) != null)
            {
                session.Run(line);
            }

            if (!session.Ended)
            {
                // When input ends without quit, quit still runs so the quit hooks fire and 'bye'
                // prints.
                session.Run("quit");
            }

            return 0;
        }
    }
}
