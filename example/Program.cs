// The start: loads the main-menu scene, runs the engine's frame loop in real time and takes typed
// commands: tap NAME, back, wait SECONDS, show, quit.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // ReadLine blocks, so input is read on a background thread and queued. CompleteAdding at
        // end of input lets the loop stop once the queue is empty.
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var scene = MainMenuScene.Load();
        Console.WriteLine("Commands: tap NAME, back, wait SECONDS, show, quit");
        // No command is taken before 0.5 seconds of engine time.
        double busyUntil = 0.5;
        while (!EngineHost.QuitRequested)
        {
            // Runs one engine frame, then sleeps 16 ms, which is 1000 / 60 in integer division.
            EngineHost.RunFrames(1);
            Thread.Sleep(1000 / 60);
            // While busy, frames keep running and commands wait in the queue.
            if (Time.time < busyUntil)
                continue;
            if (!lines.TryTake(out var command))
            {
                if (lines.IsCompleted)
                    break;
                continue;
            }
            // Splits at the first space only, so "tap More Games" gives "tap" and "More Games"; a
            // blank line gives just "".
            var words = command.Trim().Split(' ', 2);
            switch (words[0])
            {
                case "tap":
                    try
                    {
                        // A missing name, or a name with no active button, prints a message; an
                        // exception from the tap is printed and the loop goes on.
                        if (words.Length < 2 || !scene.Tap(words[1]))
                            Console.WriteLine("nothing to tap named " + (words.Length < 2 ? "" : words[1]));
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e);
                    }
                    busyUntil = Time.time + 0.5;
                    break;
                case "back":
                    EngineHost.PressKey(KeyCode.Escape);
                    busyUntil = Time.time + 0.5;
                    break;
                case "wait":
                    // With no number, wait lasts 1 second; the number is read with the invariant
                    // culture, so "1.5" means one and a half.
                    busyUntil = Time.time + (words.Length < 2 ? 1 : double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "show":
                    scene.Show().ForEach(Console.WriteLine);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + command);
                    break;
            }
        }
    }
}
