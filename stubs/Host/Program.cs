// Stand-in for the phone: sets up the platform, starts the app as LoadApplication(new App())
// does, and runs the text screen on standard input and output.
using System;
using FlueApp;
using Xamarin.Forms;

namespace Host
{
    static class Program
    {
        static void Main()
        {
            Platform.Init();
            new App();
            var screen = new Screen();
            while (true)
            {
                Console.Write(screen.Show());
                Console.Write("> ");
                var command = Console.ReadLine()?.Trim();
                if (command == null || command == "quit")
                    break;
                screen.Command(command);
            }
            // A platform saves the properties when the app goes to sleep.
            Application.Current.SavePropertiesAsync().Wait();
        }
    }
}
