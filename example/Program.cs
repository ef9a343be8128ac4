// The host program: loads MainMenu and passes the commands typed on standard input to the game, one a
// line, until its end.
using UnityEngine;

Host.Begin();
string line;
while ((line = System.Console.ReadLine()) != null) Host.Run(line);
Engine.Quit();
