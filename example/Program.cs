// The start: builds the scene of the level named on the command line (circle when none) and plays
// it with the commands read from standard input, one a line.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Load(args.Length > 0 ? args[0] : "circle");
        Console.WriteLine(Host.Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            try
            {
                if (!Host.Run(line))
                {
                    break;
                }
            }
            catch (Exception error)
            {
                Console.WriteLine("error: " + error.Message);
            }
        }
    }
}
