// Stand-in for the Cosmos boot, which creates the kernel and starts it once the machine is up.
// This machine's terminal is the screen and keyboard.
static class Boot
{
    static void Main()
    {
        new ConsoleOS.Kernel().Start();
    }
}
