// Stand-in for the Unity player: loads the first scene, runs the frame loop in real time and
// carries out the player's typed actions (one a line on standard input) between two frames; as in
// the engine, where a tap is handled inside a frame, the frame after an action runs at once.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    public const string FIRST_SCENE = "s_login";

    public static int Main(string[] args)
    {
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        PlayerActions actions = new PlayerActions(Console.Out);
        Application.LoadLevel(FIRST_SCENE);
        Stopwatch clock = Stopwatch.StartNew();
        double resumeAt = 0;
        while (!EngineHost.QuitRequested)
        {
            EngineHost.Frame();
            string line;
            if (clock.Elapsed.TotalSeconds >= resumeAt && lines.TryTake(out line))
            {
                if (!actions.Do(line))
                {
                    break;
                }
                resumeAt = clock.Elapsed.TotalSeconds + actions.WaitSeconds;
                EngineHost.Frame();
            }
            else if (lines.IsCompleted && clock.Elapsed.TotalSeconds >= resumeAt)
            {
                break;
            }
            Thread.Sleep(33);
        }
        Console.Out.Flush();
        // The game's socket threads are not background threads; the player's exit ends them.
        Environment.Exit(0);
        return 0;
    }
}
