// The app's start: builds the scene, then reads one command a line until quit or the end of input
// (see README.md).
using System;
using System.Globalization;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Host.Start();
Console.WriteLine("commands: click OBJECT METHOD, down X Y, move X Y, up, key Escape, wait SECONDS, show, quit");
string line;
while ((line = Console.ReadLine()) != null)
{
    if (!Host.Run(line))
    {
        return;
    }
}
Host.Run("quit");
