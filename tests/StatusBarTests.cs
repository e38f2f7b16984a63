/*
 * Checks that Common.UpdateStatusBar shows a message on the Excel status bar with four dots
 * appended, and that an empty message clears the bar.
 */
using Brivovo.Renmevio.Excel.BLL.Command;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class StatusBarTests
    {
        [Fact]
        public void UpdateStatusBarWritesTheMessageToExcel()
        {
            var excel = TestHost.Excel;
            var common = new Common();

            common.UpdateStatusBar("正在计算");
            Assert.Equal("正在计算....", excel.StatusBar);

            common.UpdateStatusBar(string.Empty);
            Assert.Equal(string.Empty, excel.StatusBar);
        }
    }
}
