/*
 * Checks that the shared OperationRecorder.st stack returns pushed sheet, cell and formula triples
 * last-in first-out, and that two pushes and two pops leave its size where it started.
 */
using Brivovo.Renmevio.Excel.BLL.FinancialToolbox;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class OperationRecorderTests
    {
        [Fact]
        public void StackPopsTheLastPushedOperationFirst()
        {
            var stack = OperationRecorder.st;
            var size = stack.size;

            stack.Push(new[] { "Sheet1", "A1", "=GTH()" });
            stack.Push(new[] { "Sheet1", "B2", "=GTS()" });

            Assert.Equal(new[] { "Sheet1", "B2", "=GTS()" }, stack.Pop());
            Assert.Equal(new[] { "Sheet1", "A1", "=GTH()" }, stack.Pop());
            Assert.Equal(size, stack.size);
        }
    }
}
