/*
 * Loads the title menu, then runs each input line as a command and prints status, until input ends
 * or quit.
 */
using System;
using UnityEngine;

bool quit = false;
Application.quitting += () => quit = true;
Host.Run("load TitleMenu");
Console.WriteLine(Host.Status());
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Host.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
    Console.WriteLine(Host.Status());
}
