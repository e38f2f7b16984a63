/*
 * Tests the function store behind FFMappingOperator.BrivovoInstance: search by name or description
 * within a category, adding and removing a function with the XML file saved, copies handed out on
 * reading, and the C# declaration and call strings built from a function.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brivovo.Renmevio.Excel.BLL.OfficeData;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Utils;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class FFMappingTests
    {
        [Fact]
        public void SearchFindsFunctionsByNameOrDescriptionInACategory()
        {
            var store = FFMappingOperator.BrivovoInstance;

            // "GTC" matches GTC_QTE and GTC_MACRO in the Indictor category, in this order.
            Assert.Equal(new[] { "GTC_QTE", "GTC_MACRO" }, store.GetFunctions("GTC", "Indictor").Select(f => f.Name));
            // 宏观 ("macro") finds GTC_MACRO, here with a null category.
            Assert.Equal(new[] { "GTC_MACRO" }, store.GetFunctions("宏观", null).Select(f => f.Name));
            Assert.Empty(store.GetFunctions("GTC", "Brivovo"));
            Assert.Null(store.GetFunction("NOPE", "Indictor"));
        }

        [Fact]
        public void AddedFunctionIsSavedToTheXmlAndRemovedAgain()
        {
            var function = new FFMappingFunction
            {
                Name = "TEST_ADD",
                Description = "added by a test",
                Category = "Brivovo",
                Parameters = new[] { new FFMappingFunctionParameter { Name = "code", SqlType = "1" } },
                TargetFunction = new FFMappingFunctionTargetFunction { Name = "GTC_QTE" }
            };

            // Add writes through to Brivovo.xml on disk, so the finally block must remove the
            // function again or later runs would find TEST_ADD.
            FFMappingOperator.BrivovoInstance.Add(function);
            try
            {
                Assert.Contains("<Name>TEST_ADD</Name>", File.ReadAllText(RuntimeHelper.MapRootPath(ConstPath.BrivovoFFmappingXmlPath)));
                // Both the name and the category are matched regardless of case.
                var saved = FFMappingOperator.BrivovoInstance.GetFunction("test_add", "brivovo");
                Assert.Equal("added by a test", saved.Description);
                Assert.Equal("1", saved.Parameters.Single().SqlType);
                Assert.Equal("GTC_QTE", saved.TargetFunction.Name);
            }
            finally
            {
                // Remove takes pairs of function name and category.
                FFMappingOperator.BrivovoInstance.Remove(new Dictionary<string, string> { { "TEST_ADD", "Brivovo" } });
            }

            Assert.Null(FFMappingOperator.BrivovoInstance.GetFunction("TEST_ADD", "Brivovo"));
        }

        [Fact]
        public void GetFunctionReturnsACopy()
        {
            // Renaming the returned object leaves the stored one unchanged, which GtcTests relies
            // on when it edits a fetched function before Add.
            FFMappingOperator.BrivovoInstance.GetFunction("GTC_QTE", "Indictor").Name = "CHANGED";

            Assert.Equal("GTC_QTE", FFMappingOperator.BrivovoInstance.GetFunction("GTC_QTE", "Indictor").Name);
        }

        [Fact]
        public void DeclarationAndFunctionStrings()
        {
            var function = FFMappingOperator.BrivovoInstance.GetFunction("BRV_QUOTE", "Brivovo");

            // Each parameter is declared as object with an ExcelArgument description, in the
            // function's own order.
            Assert.Equal("BRV_QUOTE([ExcelArgument(Description = @\"指标\")] object Indicator,[ExcelArgument(Description = @\"证券代码或简称\")] object SecuCode,[ExcelArgument(Description = @\"交易日\")] object TradingDay)",
                FFMappingOperator.ParseCurrentFunctionToCSharpDeclareString(function));
            Assert.Equal("BRV_QUOTE(Indicator,SecuCode,TradingDay)", function.ToFunctionString(false));
            // true renders the target call, with SecuCode moved ahead of Indicator; false renders
            // the function's own call.
            Assert.Equal("GTCBase.GetValue(\"GTC_QTE\",SecuCode,Indicator,TradingDay)", function.ToFunctionString(true));
        }
    }
}
