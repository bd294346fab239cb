// Stand-in for Xamarin.Essentials' Email: the mail composer writes the message to standard
// output instead of opening a mail app.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Email
    {
        public static Task ComposeAsync(string subject, string body, params string[] to)
        {
            Console.WriteLine("To: " + string.Join(", ", to));
            Console.WriteLine("Subject: " + subject);
            Console.WriteLine();
            Console.WriteLine(body);
            return Task.CompletedTask;
        }
    }
}
