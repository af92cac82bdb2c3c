using Microsoft.Win32;
using Xunit;

namespace NORMETOR.Tests
{
    public class BraroBexTests
    {
        [Fact]
        public void InstallWritesTheRunValue()
        {
            // Mono keeps the machine's registry between runs: a value left by an earlier one must not pass.
            Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").DeleteValue("TorlaRia", false);
            BraroBexHost.Program.Main(new[] { @"C:\Program Files\TorlaRia\\" });
            RegistryKey run = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            // Quoted, so a folder with spaces starts TorlaRia and not C:\Program.exe.
            Assert.Equal("\"C:\\Program Files\\TorlaRia\\TorlaRia.exe\" -silent", run.GetValue("TorlaRia"));
        }
    }
}
