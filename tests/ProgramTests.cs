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
    }
}
