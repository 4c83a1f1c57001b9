/*
 * Logs a user in and then hands control to the command shell. BeforeRun stores the expected user
 * ID and password in static fields, and Run compares what is typed against them with exact string
 * equality. Run repeats the user-ID screen until the ID matches, then asks once for the password
 * and, on a match, runs cmd.Main.
 */
using System;
using Cosmos.System;

namespace ConsoleOS
{
    public class Kernel : Cosmos.System.Kernel
    {
        static string username_entered;
        static string password_entered;
        static string username;
        static string password;

        protected override void BeforeRun()
        {
            username = "root";
            password = "toor";
        }

        protected override void Run()
        {
            while(true){
                Console.ForegroundColor = ConsoleColor.Green;
                Console.WriteLine();
                Console.WriteLine("                                      /\\");
                Console.WriteLine("                                     /  \\ ");
                Console.WriteLine("            ____________________/\\  /    \\  /\\____________________");
                Console.WriteLine("                                  \\/      \\/");
                Console.ForegroundColor = ConsoleColor.White;
                Console.WriteLine("                   _______  ______ _     _  ______  _____ ");
                Console.WriteLine("                      |    |_____/ |     | |_____/ |     |");
                Console.WriteLine("                      |    |    \\  |_____| |    \\  |_____|");
                Console.ForegroundColor = ConsoleColor.DarkGreen;
                Console.WriteLine("            _______  _____                _______  ______ _______");
                Console.WriteLine("            |       |     | |      |      |______ |  ____ |______");
                Console.WriteLine("            |_____  |_____| |_____ |_____ |______ |_____| |______");
                Console.WriteLine();
                Console.ForegroundColor = ConsoleColor.White;
                Console.WriteLine("");

                Console.Write("     UserID: ");
                username_entered = Console.ReadLine();

                // A matching user ID leaves the loop; the password is checked only after that.
                if (username_entered == username)
                {
                    break;
                }
                else
                {
                    // A wrong user ID still gets a password prompt, whose line is read and
                    // discarded before the error. The loop then clears the screen and redraws the
                    // login.
                    Console.Write("     Password, ");
                    Console.ReadLine();
                    Console.WriteLine(" Incorrect login details, Press anykey to retry.");
                    Console.ReadKey();
                    Console.Clear();
                }
            }
            Console.Write("     Password, ");
            password_entered = Console.ReadLine();
            // This call of Run allows one password attempt. On a match the shell runs until its
            // Main returns, and then Run ends.
            if (password_entered == password)
            {
                new cmd().Main();
            }
            else
            {
                // A wrong password ends this call of Run after a key press; the user-ID loop
                // starts again only when Run is called again.
                Console.WriteLine(" Incorrect login details, Press anykey to retry.");
                Console.ReadKey();
                Console.Clear();
            }
        }

        internal void shutdown()
        {

        }
    }
}
