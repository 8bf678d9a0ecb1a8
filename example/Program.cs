// Plays the engine's part: loads the Start scene, then runs one command a line from standard input
// and prints the status line after each. It ends at the end of its input or when the game quits.
using System.Text;
using UnityEngine;

System.Console.OutputEncoding = Encoding.UTF8;
Example.Boot();
bool quit = false;
Application.quitting += () => quit = true;
string line;
while (!quit && (line = System.Console.ReadLine()) != null)
{
    Example.Run(line);
    System.Console.WriteLine(Example.Status());
}
