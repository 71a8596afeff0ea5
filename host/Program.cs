// The start: boots the game and turns typed lines into taps, drags and time.
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Debug.Output = Console.Error;
            Scenes.Boot();
            Console.WriteLine("Game started. Commands: tap NAME | cell X Y | drag NAME NAME | wait SECONDS | show | offline | online | notification | quit");
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!Player.Command(line, Console.WriteLine)) return 0;
            Player.Quit();
            return 0;
        }
    }
}
