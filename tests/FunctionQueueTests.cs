/*
 * Tests FunctionQueue: how ParseUserBehavior picks the data source from concurrent calls, and how
 * ParseParameters takes the code and date from each function's arguments.
 */
using System.Linq;
using System.Threading.Tasks;
using Brivovo.Renmevio.Excel.BLL.Functions;
using Brivovo.Renmevio.Office.Core.Utils;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class FunctionQueueTests
    {
        [Fact]
        public void ABatchOfOneSecurityOverManyDatesUsesTheExtendedSource()
        {
            // Three calls run at once on the thread pool with the same function and security but
            // different dates.
            var batch = new[] { "2024-01-02", "2024-01-03", "2024-01-04" }
                .Select(date => Task.Run(() => FunctionQueue.ParseUserBehavior("GTC_QTE", "000001", date))).ToArray();

            Assert.All(batch, task => Assert.Equal(DataSourceType.Extend, task.Result));
        }

        [Fact]
        public void ASingleCallOrMissingArgumentsUseTheBaseSource()
        {
            // A lone call, or one without a security, stays on Base.
            Assert.Equal(DataSourceType.Base, FunctionQueue.ParseUserBehavior("GTC_QTE", "000001", "2024-01-02"));
            Assert.Equal(DataSourceType.Base, FunctionQueue.ParseUserBehavior("GTC_QTE", null, "2024-01-02"));
        }

        [Fact]
        public void ParametersTakeTheDateWhereEachFunctionHasIt()
        {
            // The date is the third argument of GTC_QTE and the fourth of GTC_EVA; the function
            // name is matched regardless of case.
            Assert.Equal("2024-01-05", FunctionQueue.ParseParameters("gtc_qte", new object[] { "000001", "CLOSEPRICE", "2024-01-05" }).EndDate);
            Assert.Equal("2024-01-05", FunctionQueue.ParseParameters("GTC_EVA", new object[] { "000001", "PE", "x", "2024-01-05" }).EndDate);
            // For GTC_MACRO the first argument becomes GACode and no EndDate is taken.
            var other = FunctionQueue.ParseParameters("GTC_MACRO", new object[] { "M001", "2024-01-05" });
            Assert.Equal("M001", other.GACode);
            Assert.Null(other.EndDate);
        }
    }
}
