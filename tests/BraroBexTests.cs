using Microsoft.Win32;
using Xunit;

namespace NORMETOR.Tests
{
    public class BraroBexTests
    {
        [Fact]
        public void InstallWritesTheRunValue()
        {
            BraroBexHost.Program.Main(new[] { @"C:\Apps\TorlaRia\\" });
            RegistryKey run = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            Assert.Equal(@"C:\Apps\TorlaRia\TorlaRia.exe -silent", run.GetValue("TorlaRia"));
        }
    }
}
