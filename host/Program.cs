// The host: does Unity's part for the game. It builds the scenes, runs frames of 0.02 s paced in
// real time, and applies one command a line from standard input between frames:
// tap NAME | hold NAME SECONDS | drag NAME DX DY | wait SECONDS | show
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

Scenes.Register();
Engine.LoadScene("TitleScene");
Engine.Step(); // as in Unity, input reaches the scene only once its Starts have run
var lines = new BlockingCollection<string>();
new Thread(() =>
{
    string line;
    while ((line = Console.ReadLine()) != null) lines.Add(line);
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

var clock = Stopwatch.StartNew();
double waitUntil = 0;
string held = null;
while (true)
{
    if (Engine.Now + 1e-6 >= waitUntil)
    {
        if (held != null) { Player.Up(held); held = null; }
        if (lines.TryTake(out string line))
        {
            string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float Num(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
            if (p.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            switch (p[0])
            {
                case "tap": Player.Tap(p[1]); break;
                case "hold": if (Player.Down(p[1])) { held = p[1]; waitUntil = Engine.Now + Num(2); } break;
                case "drag": Player.Drag(p[1], Num(2), Num(3)); break;
                case "wait": waitUntil = Engine.Now + Num(1); break;
                case "show": Console.Write(Player.Show()); break;
                default: Console.WriteLine("unknown command: " + p[0]); break;
            }
            continue;
        }
        if (lines.IsCompleted) return 0;
    }
    Engine.Step();
    double ahead = Engine.Now - clock.Elapsed.TotalSeconds;
    if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
}
