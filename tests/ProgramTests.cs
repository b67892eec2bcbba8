/*
 * Checks the entry point two ways. Run in-process with no arguments, Main must finish within ten
 * seconds. Started under mono with the launch switch, it must print the activation line for the
 * identifier, keep running until a line reaches its standard input, then exit with code zero.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Xunit;

namespace MetroProvider.Tests
{
    public class ProgramTests
    {
        [Fact]
        public async Task WithoutTheMasterWindowMainReturnsAtOnce()
        {
            Task theMain = Task.Run(() => Program.Main(new string[0]));
            Assert.Same(theMain, await Task.WhenAny(theMain, Task.Delay(10000)));
            await theMain;
        }

        [Fact]
        public void LaunchActivatesTheGivenAppAndWaitsForALine()
        {
            ProcessStartInfo theStart = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" /launch_metro_app Test.ZuneMusic_abc!App");
            theStart.UseShellExecute = false;
            theStart.RedirectStandardInput = true;
            theStart.RedirectStandardOutput = true;
            using (Process theProcess = Process.Start(theStart))
            {
                Assert.Equal("activated Test.ZuneMusic_abc!App", theProcess.StandardOutput.ReadLine());
                // If the process is still running after half a second, it has not exited on its
                // own before input arrives.
                Assert.False(theProcess.WaitForExit(500));
                theProcess.StandardInput.WriteLine();
                Assert.True(theProcess.WaitForExit(10000));
                Assert.Equal(0, theProcess.ExitCode);
            }
        }
    }
}
