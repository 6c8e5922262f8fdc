// The start: builds the scene, runs its first frame, then reads one command a line until quit or the end of input.
using System;
using UnityEngine;

var shell = new Shell(Scene.Build(), Console.Out);
EngineRunner.Step();
string line;
while (!EngineRunner.QuitRequested && (line = Console.ReadLine()) != null)
    shell.Do(line);
