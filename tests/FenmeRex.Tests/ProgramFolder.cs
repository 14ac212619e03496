using System;
using System.IO;
using System.Reflection;

namespace FenmeRex.Tests
{
    /// <summary>
    /// Puts a test where the program runs: in its own folder, where Common finds Config.xml, with
    /// an AppDomain.BaseDirectory that ends in a separator. Mono's domain for xunit leaves that
    /// separator off, so it is put back on the domain's live setup.
    /// </summary>
    public static class ProgramFolder
    {
        public static string Enter()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain)
                .GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(AppDomain.CurrentDomain, null);
            setup.ApplicationBase = folder;
            Directory.SetCurrentDirectory(folder);
            return folder;
        }
    }
}
