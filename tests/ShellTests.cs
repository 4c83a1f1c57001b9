/*
 * Drives the shell end to end through Terminal, with each test starting its own program, signing
 * in and typing commands. After each command a test waits for the text the program should print.
 * Expect only searches past what earlier calls consumed, so every test's steps must follow the
 * order in which the program prints. Save walks the editor's prompts and waits for its
 * confirmation. The next step then starts after the save.
 */
using Xunit;

namespace ConsoleOS.Tests
{
    public class ShellTests
    {
        /// <summary>Writes a line into a slot through the editor's "new" or "open".</summary>
        static void Save(Terminal terminal, string way, string slot, string line)
        {
            // The editor asks for "new" or "open", then for a slot, then for the line. Waiting for
            // "File Saved." keeps the caller's next " $ " search from matching text printed before
            // the save finished.
            terminal.Command("edit");
            terminal.Answer("> ", way);
            terminal.Answer("> ", slot);
            terminal.Answer("save changes.", line);
            terminal.Expect("File Saved.");
        }

        [Fact]
        public void SignInTakesOnlyRootWithToor()
        {
            using var terminal = new Terminal();
            terminal.Answer("UserID:", "guest");
            terminal.Answer("Password,", "toor");
            // Both a wrong user with the right password and the right user with a wrong password
            // are refused.
            terminal.Expect("Incorrect login details");
            // A single key with no carriage return moves on from the refusal back to the UserID
            // prompt.
            terminal.Press("x");
            terminal.Answer("UserID:", "root");
            terminal.Answer("Password,", "guest");
            terminal.Expect("Incorrect login details");
            terminal.Press("x");
            terminal.SignIn();
            terminal.Expect(" $ ");
        }

        [Fact]
        public void HelpAboutClsHomeAndTruroShowTheirScreens()
        {
            using var terminal = new Terminal();
            terminal.SignIn();
            terminal.Command("help");
            terminal.Expect("Opens text editor");
            terminal.Command("about");
            terminal.Expect("This operating system was built");
            terminal.Command("cls");
            // The command is checked by the clear-screen escape sequence it writes to the
            // terminal, since nothing visible remains.
            terminal.Expect("\u001b[2J");
            terminal.Command("home");
            terminal.Expect("You are logged in as 'root'");
            terminal.Command("truro");
            terminal.Expect("You are logged in as 'root'");
        }

        [Fact]
        public void SignOutWhenConfirmedAndStaysOtherwise()
        {
            using var terminal = new Terminal();
            terminal.SignIn();
            terminal.Command("signout");
            // Answering "no" keeps the session, shown by the next command finding a $ prompt;
            // "sign out" with a space is accepted too.
            terminal.Answer("> ", "no");
            terminal.Command("sign out");
            terminal.Answer("> ", "yes");
            terminal.SignIn();
            terminal.Expect(" $ ");
        }

        [Fact]
        public void ShutdownWhenConfirmedAndStaysOtherwise()
        {
            using var terminal = new Terminal();
            terminal.SignIn();
            terminal.Command("shut down");
            // Refusal and confirmation are read without regard to case, since "n" refuses and "Y"
            // shuts down.
            terminal.Answer("> ", "n");
            terminal.Command("shutdown");
            terminal.Answer("> ", "Y");
            terminal.Expect("It is now safe to turn of your computer");
        }

        [Fact]
        public void RebootWhenConfirmedEmptiesTheSlots()
        {
            using var terminal = new Terminal();
            terminal.SignIn();
            Save(terminal, "open", "1", "kept until reboot");
            terminal.Command("reboot");
            // The first reboot is refused, so only the confirmed one below restarts the machine
            // and returns to the UserID prompt.
            terminal.Answer("> ", "no");
            terminal.Command("reboot");
            terminal.Answer("> ", "y");
            terminal.SignIn();
            terminal.Command("edit");
            terminal.Answer("> ", "open");
            terminal.Expect("Slot One:");
            // Whatever lies between the two slot labels is slot one's content, and it must be
            // blank after the reboot even though a line was saved there.
            Assert.Equal("", terminal.Expect("Slot Two:").Trim());
        }

        [Fact]
        public void EditSavesALineInEachSlot()
        {
            using var terminal = new Terminal();
            terminal.SignIn();
            Save(terminal, "open", "1", "first line");
            // Slots are chosen by "1", "one", "slot two" and "2", as this test and the next one
            // show.
            Save(terminal, "open", "slot two", "second line");
            // Slot one is still expected to show "first line" below, so saving an empty line
            // leaves the slot unchanged.
            Save(terminal, "open", "one", "");
            terminal.Command("edit");
            terminal.Answer("> ", "open");
            terminal.Expect("Slot One:     first line");
            terminal.Expect("Slot Two:     second line");
            // An unknown slot name is refused and the editor prints its title again rather than
            // leaving. "quit" then returns to the shell, which "about" confirms.
            terminal.Answer("> ", "three");
            terminal.Expect("Incorrect Command");
            terminal.Expect("Textpad, V1");
            terminal.Answer("> ", "quit");
            terminal.Command("about");
            terminal.Expect("This operating system was built");
        }

        [Fact]
        public void EditNewWritesANewFileIntoASlot()
        {
            using var terminal = new Terminal();
            terminal.SignIn();
            Save(terminal, "new", "2", "a new file");
            terminal.Command("edit");
            terminal.Answer("> ", "open");
            terminal.Expect("Slot Two:     a new file");
        }

        [Fact]
        public void CalcAnswersAndRefusesWhatItCannotRead()
        {
            using var terminal = new Terminal();
            terminal.SignIn();
            terminal.Command("calc");
            terminal.Answer("> ", "6");
            terminal.Answer("> ", "*");
            terminal.Answer("> ", "7");
            // The two numbers and the operator come at three separate prompts, so 6, * and 7 give
            // 42.
            terminal.Expect("Answer: 42");
            terminal.Command("calc");
            terminal.Answer("> ", "six");
            // A word where a number belongs and an operator the calculator does not know both end
            // the calculation with the same message. The shell still runs afterwards.
            terminal.Expect("Incorrect Command");
            terminal.Command("calc");
            terminal.Answer("> ", "6");
            terminal.Answer("> ", "%");
            terminal.Expect("Incorrect Command");
            terminal.Command("about");
            terminal.Expect("This operating system was built");
        }

        [Fact]
        public void DebugShowsTheFatalErrorAndTheLogin()
        {
            using var terminal = new Terminal();
            terminal.SignIn();
            terminal.Command("debug");
            terminal.Expect("Fatel error occoured");
            // The error screen names the exception, and one key press after it leads to a fresh
            // login prompt.
            terminal.Expect("DivideByZeroException");
            terminal.Expect("Rebooting System");
            terminal.Press("x");
            terminal.Expect("UserID:");
        }

        [Fact]
        public void OtherWordsAreUnrecognized()
        {
            using var terminal = new Terminal();
            terminal.SignIn();
            terminal.Command("hello");
            terminal.Expect("Uncrecognized Command, 'hello'");
            // Commands match by exact case: "help" works but "Help" is unrecognized.
            terminal.Command("Help");
            terminal.Expect("Uncrecognized Command, 'Help'");
        }
    }
}
