// Stand-in for Cosmos.System.Kernel from the Cosmos kernel kit, the host that no registry here
// serves: only the members ConsoleOS.Kernel uses. Start calls BeforeRun once and then Run again
// and again, as Cosmos does once it has booted.
namespace Cosmos.System
{
    public abstract class Kernel
    {
        protected virtual void BeforeRun()
        {
        }

        protected abstract void Run();

        public void Start()
        {
            BeforeRun();
            while (true)
            {
                Run();
            }
        }
    }
}
