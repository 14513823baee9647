// Stand-in for the HelpMate suite's CommandPrompt.exe, which SpeedUp's Clean Up starts last.
// It does no repair: it shows what it stands in for and stays open until Enter.
using System;

namespace CommandPrompt
{
    class Program
    {
        static void Main()
        {
            Console.WriteLine("Stand-in for the HelpMate suite's CommandPrompt.exe: it repairs nothing. Enter closes it.");
            Console.ReadLine();
        }
    }
}
