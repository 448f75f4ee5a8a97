// Stand-in for the framework class System.Runtime.MemoryFailPoint, whose constructor Mono does not
// implement (it throws NotImplementedException). The graph and table views (ModulAnsicht GraphAnzeige,
// TabellenAnzeige) ask for 10-15 MB with it before they add a value. Compiled into the program
// project, where it takes the place of the framework class (warning CS0436). It makes the check
// itself: InsufficientMemoryException when the system reports less free memory (MemAvailable in
// /proc/meminfo) than asked for; where that file does not exist the call passes.
using System.IO;

namespace System.Runtime
{
    internal sealed class MemoryFailPoint : IDisposable
    {
        public MemoryFailPoint(int sizeInMegabytes)
        {
            if (sizeInMegabytes <= 0)
            {
                throw new ArgumentOutOfRangeException("sizeInMegabytes");
            }
            if (File.Exists("/proc/meminfo"))
            {
                foreach (string str_Zeile in File.ReadAllLines("/proc/meminfo"))
                {
                    if (str_Zeile.StartsWith("MemAvailable:") && (long.Parse(str_Zeile.Substring(13).Trim().Split(' ')[0]) / 1024 < sizeInMegabytes))
                    {
                        throw new InsufficientMemoryException();
                    }
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
