/*
 * Runs the interactive shell shown after login. Main prints a banner, then reads commands at a $
 * prompt and matches each line against keyword strings to run the help, about, calculator,
 * text-editor, screen and power actions. Two nested loops carry the flow: the outer one draws the
 * banner and the inner one reads commands. Labels let the home command redraw the banner and let
 * the editor return straight to the prompt. The editor keeps two text slots in static fields,
 * which Main empties each time it starts. The calculator reads its input through ask, and any
 * exception thrown inside Main ends at one error screen.
 */
using System;


namespace ConsoleOS
{
    class cmd
    {
        /// <summary>
        /// Keyword strings that Main assigns on each start; a typed line must equal one of them
        /// exactly for its branch to run.
        /// </summary>
        static string color;
        static string calculator;
        static string command;

        static string cls;
        static string help;
        static string shutdown;
        static string signout;
        static string about;
        static string textedit;
        static string reboot;
        static string home;
        static string debug;

        /// <summary>
        /// The editor's two saved texts. Being static, they are shared by every cmd instance, but
        /// Main resets both to empty, so a saved text lasts only while one Main call keeps running.
        /// </summary>
        static string text_slot1;
        static string text_slot2;

        /// <summary>
        /// Main returns on a confirmed reboot, or after an exception is caught; control then goes
        /// back to Kernel.Run, which shows the login.
        /// </summary>
        internal void Main()
        {
            try
            {
                Console.Clear();
                text_slot1 = "";
                text_slot2 = "";

                // The keywords are plain lowercase strings, and the sign-out keyword contains a
                // space; some branches below also accept a second literal spelling.
                color = "color";
                calculator = "calc";
                debug = "debug";
                about = "about";
                home = "home";
                cls = "cls";
                signout = "sign out";
                help = "help";
                shutdown = "shutdown";
                textedit = "edit";
                reboot = "reboot";

            // Jumping to this label re-enters the outer loop, so the banner is drawn again.
            restart:
                while (true)
                {
                    Console.WriteLine();
                    Console.ForegroundColor = ConsoleColor.Green;
                    Console.WriteLine("                                      /\\");
                    Console.WriteLine("                                     /  \\ ");
                    Console.WriteLine("            ____________________/\\  /    \\  /\\____________________");
                    Console.WriteLine("                                  \\/      \\/");
                    Console.ForegroundColor = ConsoleColor.White;
                    Console.WriteLine("                   _______  ______ _     _  ______  _____ ");
                    Console.WriteLine("                      |    |_____/ |     | |_____/ |     |");
                    Console.WriteLine("                      |    |    \\  |_____| |    \\  |_____|");
                    Console.ForegroundColor = ConsoleColor.Green;
                    Console.WriteLine("             _____   _____                 ______  ______  ______");
                    Console.WriteLine("            |       |     | |      |      |______ |  ____ |______");
                    Console.WriteLine("            |_____  |_____| |_____ |_____ |______ |_____| |______");
                    Console.WriteLine();
                    Console.ForegroundColor = ConsoleColor.Blue;
                    Console.WriteLine("      You are logged in as 'root', Type 'help' for a list of commands");
                    Console.WriteLine();
                    
                // One pass of this inner loop handles one command line, and a branch that finishes
                // normally falls through to the next pass. Leaving it needs a break, which the
                // break after the loop turns into leaving the outer loop too, and Main then
                // returns.
                prompt:
                    while (true)
                    {
                        Console.ForegroundColor = ConsoleColor.Red;
                        Console.Write(" $ ");
                        Console.ForegroundColor = ConsoleColor.Green;
                        // == compares strings exactly, so case and spaces matter: 'Help' or '
                        // help' reaches the unrecognized-command branch. The | between comparisons
                        // below evaluates both sides but gives the same result as ||.
                        command = Console.ReadLine();
                        if (command == cls)
                        {
                            Console.Clear();
                            Console.WriteLine("");
                        }
                        else if (command == help)
                        {
                            Console.WriteLine("");

                            Console.ForegroundColor = ConsoleColor.Blue;
                            Console.WriteLine("    All commands are case specific.");
                            Console.WriteLine("    -----------------------------------------------------------");
                            Console.WriteLine();
                            Console.WriteLine("         help        ,    Opens this help dialog");
                            Console.WriteLine("         about       ,    Displays information about system");
                            Console.WriteLine("         home        ,    Returns to home");
                            Console.WriteLine("         cls         ,    Clears the screen");
                            Console.WriteLine();
                            Console.WriteLine("         sign out    ,    Returns user to login screen");
                            Console.WriteLine("         shutdown    ,    Shuts down the system");
                            Console.WriteLine("         reboot      ,    Restarts computer");
                            Console.WriteLine();
                            Console.WriteLine("         calc        ,    Calculator");
                            Console.WriteLine("         edit        ,    Opens text editor");
                            Console.WriteLine("");
                        }
                        else if (command == signout | command == "signout")
                        {
                            // Sign-out matches either the keyword with a space or the single word
                            // 'signout'.
                            Console.WriteLine();
                            Console.ForegroundColor = ConsoleColor.Blue;
                            Console.Write("     Type 'yes', 'YES', 'Y' or 'y' to signout, Anyother key to cancel: ");
                            Console.WriteLine();
                            Console.ForegroundColor = ConsoleColor.Red;
                            Console.Write("     > ");
                            Console.ForegroundColor = ConsoleColor.Green;
                            string answer = Console.ReadLine();
                            // Five exact answers confirm: y, Y, yes, Yes and YES. Anything else,
                            // including an empty line, cancels, and the shutdown and reboot
                            // prompts below use the same five answers.
                            if (answer == "y" | answer == "Y" | answer == "yes" | answer == "Yes" | answer == "YES")
                            {
                                // A confirmed sign-out starts a new Kernel instance from inside
                                // this loop. If that call returns, the break below leaves both
                                // loops and Main returns.
                                new Kernel().Start();
                            }
                            else
                            {
                                Console.WriteLine();
                                // continue goes back to the $ prompt without drawing the banner
                                // again.
                                continue;
                            }
                            break;
                        }
                        else if (command == shutdown | command == "shut down")
                        {
                            // Shutdown matches the keyword or 'shut down' with a space.
                            Console.WriteLine();
                            Console.ForegroundColor = ConsoleColor.Blue;
                            Console.Write("     Type 'yes', 'YES', 'Y' or 'y' to shutdown system, Anyother key to cancel: ");
                            Console.WriteLine();
                            Console.ForegroundColor = ConsoleColor.Red;
                            Console.Write("     > ");
                            Console.ForegroundColor = ConsoleColor.Green;
                            string shut_answer = Console.ReadLine();
                            if (shut_answer == "y" | shut_answer == "Y" | shut_answer == "yes" | shut_answer == "Yes" | shut_answer == "YES")
                            {
                                Console.Clear();
                                Console.WriteLine();
                                Console.ForegroundColor = ConsoleColor.White;
                                // The loop after this line reads and discards input forever, so
                                // nothing after a confirmed shutdown runs and the prompt never
                                // comes back.
                                Console.WriteLine("It is now safe to turn of your computer");
                                while (true) Console.ReadLine();
                            }
                            else
                            {
                                Console.WriteLine();
                            }
                        }
                        else if (command == reboot)
                        {
                            // A confirmed reboot only reaches the break after the if, which leaves
                            // both loops so Main returns; cancelling continues at the prompt.
                            Console.WriteLine();
                            Console.ForegroundColor = ConsoleColor.Blue;
                            Console.WriteLine("     Type 'yes', 'YES', 'Y' or 'y' to restart system, Anyother key to cancel,");
                            Console.WriteLine();
                            Console.ForegroundColor = ConsoleColor.Red;
                            Console.Write("     > ");
                            Console.ForegroundColor = ConsoleColor.Green;
                            string reboot_answer = Console.ReadLine();
                            if (reboot_answer == "y" | reboot_answer == "Y" | reboot_answer == "yes" | reboot_answer == "Yes" | reboot_answer == "YES")
                            {
                                
                            }
                            else
                            {
                                Console.WriteLine();
                                continue;
                            }
                            break;
                        }
                        else if (command == textedit)
                        {
                            // The editor menu repeats until one of two things happens: a slot is
                            // saved, which jumps straight to the $ prompt, or an answer other than
                            // 'new' or 'open' breaks out.
                            while (true)
                            {
                                Console.WriteLine();
                                Console.ForegroundColor = ConsoleColor.Blue;
                                Console.WriteLine("     Textpad, V1");
                                Console.WriteLine("     Type ' new ' for a new file, ' open ' to load existing");
                                Console.WriteLine("     anything else to quit the text editor");
                                Console.WriteLine();
                                Console.ForegroundColor = ConsoleColor.Red;
                                Console.Write("         > ");
                                Console.ForegroundColor = ConsoleColor.Green;
                                string type = Console.ReadLine();
                                Console.WriteLine();
                                // "new" takes the same steps as "open", but does not print the
                                // slot's old text before the cursor.
                                if (type == "new" | type == "open")
                                {
                                    
                                    // Both slots' current texts are listed here for 'new' as well
                                    // as for 'open'.
                                    Console.ForegroundColor = ConsoleColor.Red;
                                    Console.WriteLine("         Slot One:     " + text_slot1);
                                    Console.WriteLine("         Slot Two:     " + text_slot2);


                                    Console.ForegroundColor = ConsoleColor.Blue;
                                    Console.WriteLine();
                                    Console.WriteLine("     Type the slot number of which file you wish to load");
                                    Console.WriteLine();
                                    Console.ForegroundColor = ConsoleColor.Red;
                                    Console.Write("         > ");
                                    Console.ForegroundColor = ConsoleColor.Green;
                                    string slot = Console.ReadLine();
                                    Console.WriteLine();
                                    // Each slot accepts six exact spellings, such as '1', 'one' or
                                    // 'slot 1'. 'Slot 1' or '1 ' match neither and reach the error
                                    // below.
                                    if (slot == "1" | slot == "One" | slot == "one" | slot == "Slot One" | slot == "slot one" | slot == "slot 1")
                                    {
                                        Console.ForegroundColor = ConsoleColor.Blue;
                                        Console.WriteLine("     File loaded into memory, Press enter to save changes.");
                                        Console.WriteLine();
                                        Console.ForegroundColor = ConsoleColor.Green;
                                        // The old text is printed before the cursor. The line typed
                                        // next replaces the slot; pressing enter alone keeps an
                                        // opened slot's text.
                                        Console.Write("     " + (type == "new" ? "" : text_slot1) + " ");
                                        string edited = Console.ReadLine();
                                        // With 'new', the typed line always replaces the slot, so
                                        // enter alone empties it. For example, if slot 1 holds
                                        // 'abc', choosing 'new' and pressing enter leaves it
                                        // empty, while 'open' keeps 'abc'.
                                        if (edited != "" | type == "new") text_slot1 = edited;
                                        Console.ForegroundColor = ConsoleColor.Blue;
                                        Console.WriteLine();
                                        Console.WriteLine("     File Saved.");
                                        Console.WriteLine();
                                        // goto prompt leaves the editor loop and skips the blank
                                        // line printed after it, returning to the $ prompt without
                                        // the banner.
                                        goto prompt;
                                    }
                                    else if (slot == "2" | slot == "Two" | slot == "two" | slot == "Slot Two" | slot == "slot two" | slot == "slot 2")
                                    {
                                        // Slot two takes the same steps as slot one, using
                                        // text_slot2.
                                        Console.ForegroundColor = ConsoleColor.Blue;
                                        Console.WriteLine("     File loaded into memory, Press enter to save changes.");
                                        Console.WriteLine();
                                        Console.ForegroundColor = ConsoleColor.Green;
                                        Console.Write("     " + (type == "new" ? "" : text_slot2) + " ");
                                        string edited = Console.ReadLine();
                                        if (edited != "" | type == "new") text_slot2 = edited;
                                        Console.ForegroundColor = ConsoleColor.Blue;
                                        Console.WriteLine();
                                        Console.WriteLine("     File Saved.");
                                        Console.WriteLine();
                                        goto prompt;
                                    }
                                    else
                                    {
                                        // An unknown slot name saves nothing, and the editor menu
                                        // is shown again.
                                        Console.WriteLine("     Incorrect Command");
                                    }
                                }
                                else
                                {
                                    // Leaving the editor through break prints the blank line below
                                    // and then returns to the $ prompt.
                                    break;
                                }
                            }
                            Console.WriteLine();
                        }//edit
                        else if (command == calculator)
                        {
                            // Each answer is checked as soon as it is read, and a wrong one goes
                            // back to the $ prompt.
                            double first, second;
                            string operation;
                            // && stops at the first failed check, so a bad first number means the
                            // operator is never asked for. double.TryParse uses the current
                            // culture's number format, so that format decides whether '1.5' or
                            // '1,5' parses. second is definitely assigned inside the if because
                            // the whole chain succeeded.
                            if (double.TryParse(ask("Calculator, Type the first number"), out first)
                                && (operation = ask("Type the operator: +, -, * or /")) is "+" or "-" or "*" or "/"
                                && double.TryParse(ask("Type the second number"), out second))
                            {
                                // The first three operators are tested, so anything reaching the
                                // last arm is '/'. For example, '2', '*', '3.5' gives 7. Double
                                // division by zero gives infinity or NaN instead of throwing, so
                                // '5', '/', '0' prints an infinite answer rather than the error
                                // screen.
                                double answer = operation == "+" ? first + second
                                    : operation == "-" ? first - second
                                    : operation == "*" ? first * second
                                    : first / second;
                                Console.WriteLine();
                                Console.ForegroundColor = ConsoleColor.Blue;
                                Console.WriteLine("     Answer: " + answer);
                            }
                            else
                            {
                                Console.WriteLine();
                                Console.WriteLine("     Incorrect Command");
                            }
                            Console.WriteLine();
                        }
                        else if (command == home | command == "truro")
                        {
                            // 'truro' is accepted as well as the home keyword. Clearing and then
                            // jumping to restart redraws the banner from the top of the outer
                            // loop.
                            Console.Clear();
                            goto restart;
                        }
                        else if (command == about)
                        {
                            // Prints fixed text about the system and changes no state.
                            Console.WriteLine("");
                            Console.ForegroundColor = ConsoleColor.Blue;
                            Console.WriteLine("         C# Operating System");
                            Console.WriteLine("    -------------------------------");
                            Console.WriteLine("    This operating system was built");
                            Console.WriteLine("    in C# using the gocosmos kernal");
                            Console.WriteLine("        http://cosmos.codeplex.com/");
                            Console.WriteLine();
                            Console.ForegroundColor = ConsoleColor.Green;
                            Console.WriteLine("    OS written by Jordan Vale");
                            Console.WriteLine("");
                        }
                        else if (command == debug)
                        {
                            // The handler at the end of Main catches this exception, so debug
                            // shows the error screen and then ends Main.
                            throw new System.DivideByZeroException();
                        }
                        else
                        {
                            // Any other line, including an empty one, is echoed back between
                            // quotes. If ReadLine returns null at end of input, the quotes are
                            // empty, because concatenating null adds nothing.
                            Console.WriteLine();
                            Console.ForegroundColor = ConsoleColor.Blue;
                            Console.WriteLine("     Uncrecognized Command, '" + command + "'");
                            Console.WriteLine();
                        }
                    }
                    // Reached only by a break out of the inner loop, from sign-out or reboot; it
                    // stops the outer loop so Main returns.
                    break;
                }
            }
            catch (Exception ex)
            {
                // Every exception thrown in the shell lands here. The screen is cleared and the
                // exception's full text, with its type, message and stack trace, is printed.
                Console.Clear();
                Console.WriteLine();
                Console.ForegroundColor = ConsoleColor.DarkBlue;
                Console.WriteLine("     Fatel error occoured");
                Console.ForegroundColor = ConsoleColor.DarkRed;
                Console.WriteLine();
                Console.WriteLine("     Error Code >" + ex.ToString());
                Console.ForegroundColor = ConsoleColor.DarkBlue;
                Console.WriteLine();
                Console.WriteLine("     Rebooting System ");
                // Main returns after this key press; nothing in this method starts the shell
                // again.
                Console.ReadKey();
            }
        }

        /// <summary>
        /// Shows an instruction and the editor's prompt, and reads the answer.
        /// </summary>
        static string ask(string instruction)
        {
            // Only the calculator calls ask. It returns the raw line, or null at end of input,
            // which TryParse and the operator pattern both reject.
            Console.WriteLine();
            Console.ForegroundColor = ConsoleColor.Blue;
            Console.WriteLine("     " + instruction);
            Console.WriteLine();
            Console.ForegroundColor = ConsoleColor.Red;
            Console.Write("         > ");
            Console.ForegroundColor = ConsoleColor.Green;
            return Console.ReadLine();
        }
    }
}
