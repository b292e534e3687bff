// The start. In the game the first scene holds RootStartScript; here this program does the engine's
// part for that scene: it creates the object, runs frames until the fade has loaded the next level,
// and prints that level and the language in force.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Application.loadedLevelName = "Root";
        new GameObject("Root").AddComponent<RootStartScript>();
        for (int frame = 0; frame < 500 && Application.loadedLevelName == "Root"; frame++)
        {
            FrameLoop.Run(0.02f);
        }
        Console.WriteLine("Level loaded: " + Application.loadedLevelName);
        Console.WriteLine("Language: " + (Language.isEnglish ? "English" : "Vietnamese"));
    }
}
