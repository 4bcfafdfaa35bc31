using System;

/// <summary>
/// Starts the game in the console: loads the title, then runs one command a line from standard
/// input until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int width = 1280, height = 720;
        int at = Array.IndexOf(args, "--screen");
        if (at >= 0 && at + 1 < args.Length)
        {
            string[] size = args[at + 1].Split('x');
            width = int.Parse(size[0]);
            height = int.Parse(size[1]);
        }
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host host = new Host();
        host.Start(width, height);
        Console.WriteLine(Host.Usage);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            string reply = host.Run(line);
            if (reply.Length > 0)
                Console.WriteLine(reply);
        }
    }
}
