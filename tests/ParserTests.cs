/*
 * Runs each parser that ParserFactory.Instance creates by name against sample text. The CSharp
 * parser reads a call's name and parameter names. The Excel-style parsers fill the values of a
 * mapped function, and the VBA parser reads parameter names and types. The SQL-style parsers split
 * arguments, keeping quotes and nested calls. The GTS parser keeps braced lists as single
 * arguments. The last test covers the static quote-aware splitter in ParserBase.
 */
using System.Linq;
using Brivovo.Renmevio.Excel.BLL.Functions.Parser;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class ParserTests
    {
        /// <summary>
        /// Returns the parsed parameter values in their order.
        /// </summary>
        private static string[] Values(OfficeData.Schema.FFMappingFunction function)
        {
            return function.Parameters.Select(p => p.Value).ToArray();
        }

        [Fact]
        public void CSharpParserTakesTheMappedFunctionWithTheGivenParameterNames()
        {
            // BRV_QUOTE is mapped, so the result carries the mapped target name, while the
            // parameter names come from the call text.
            var function = ParserFactory.Instance.Create("CSharp").Parse("BRV_QUOTE(indicator, code, day)", "Brivovo");

            Assert.Equal("BRV_QUOTE", function.Name);
            Assert.Equal(new[] { "indicator", "code", "day" }, function.Parameters.Select(p => p.Name));
            Assert.Equal("GTCBase.GetValue", function.TargetFunction.Name);
        }

        [Fact]
        public void CSharpParserKeepsAnUnmappedFunctionWithItsParameters()
        {
            // Helper.Round has no mapping, yet a function is still returned with the name and
            // arguments as written, the literal 2 included.
            var function = ParserFactory.Instance.Create("CSharp").Parse("Helper.Round(price, 2)", "Brivovo");

            Assert.Equal("Helper.Round", function.Name);
            Assert.Equal(new[] { "price", "2" }, function.Parameters.Select(p => p.Name));
        }

        [Theory]
        [InlineData("Excel")]
        [InlineData("Esri")]
        public void ExcelStyleParsersSetValuesOfAMappedFunction(string parser)
        {
            // The first parameter takes its name from the mapping rather than the formula, and the
            // values come back without their quotes. The second parse shows that an expression
            // such as TRIM(A1) as an argument does not stop the function from being recognised.
            var function = ParserFactory.Instance.Create(parser).Parse("=GTC_QTE(\"000001\",\"CLOSEPRICE\",\"2024-01-05\")", "Indictor");

            Assert.Equal("GTC_QTE", function.Name);
            Assert.Equal(new[] { "000001", "CLOSEPRICE", "2024-01-05" }, Values(function));
            Assert.Equal("SecuCode", function.Parameters[0].Name);
            Assert.Equal("GTC_QTE", ParserFactory.Instance.Create(parser).Parse("=GTC_QTE(TRIM(A1),\"CLOSEPRICE\",\"2024-01-05\")", "Indictor").Name);
        }

        [Fact]
        public void ExcelParserGivesNullForAnUnmappedFunctionOrNoFormula()
        {
            var parser = ParserFactory.Instance.Create("Excel");

            // The Excel parser gives null for an unmapped function, for text that is not a
            // formula, and for null.
            Assert.Null(parser.Parse("=SUM(A1,A2)", "Native"));
            Assert.Null(parser.Parse("plain text", "Native"));
            Assert.Null(parser.Parse(null, "Native"));
        }

        [Fact]
        public void VbaParserReadsParameterNamesAndTypes()
        {
            // "Optional" is dropped from the parameter, and the VBA types come back as double, int
            // and string.
            var function = ParserFactory.Instance.Create("VBA").Parse("Function Yield(price As Double, Optional years As Integer, code As String) As Double", "Brivovo");

            Assert.Equal("Yield", function.Name);
            Assert.Equal(new[] { "price", "years", "code" }, function.Parameters.Select(p => p.Name));
            Assert.Equal(new[] { "double", "int", "string" }, function.Parameters.Select(p => p.Type));
        }

        [Theory]
        [InlineData("WindSQL")]
        [InlineData("GuiSQL")]
        [InlineData("ExcelSQL")]
        public void SqlParsersSplitTheArgumentsOfAMappedFunction(string parser)
        {
            // Unlike the Excel-style parsers, these keep the quotes on values and mark each plain
            // argument as a Variable.
            var function = ParserFactory.Instance.Create(parser).Parse("=WSS(\"000001\",close,\"2024-01-05\")", "Wind");

            Assert.Equal("WSS", function.Name);
            Assert.Equal(new[] { "\"000001\"", "close", "\"2024-01-05\"" }, Values(function));
            Assert.All(function.Parameters, p => Assert.Equal(ParserBase.EnumFunctionParameterItemType.Variable, p.ItemType));

            // The leading "=" is optional: the same call without it gives the same values.
            Assert.Equal(Values(function), Values(ParserFactory.Instance.Create(parser).Parse("WSS(\"000001\",close,\"2024-01-05\")", "Wind")));
            // A nested call stays one argument together with its inner comma, and it is typed
            // Function instead of Variable.
            var nested = ParserFactory.Instance.Create(parser).Parse("=WSS(\"000001\",close,ROUND(x,2))", "Wind");
            Assert.Equal(new[] { "\"000001\"", "close", "ROUND(x,2)" }, Values(nested));
            Assert.Equal(ParserBase.EnumFunctionParameterItemType.Function, nested.Parameters[2].ItemType);
            // An unknown function name gives null.
            Assert.Null(ParserFactory.Instance.Create(parser).Parse("=NOPE(1)", "Wind"));
        }

        [Fact]
        public void GtsParserKeepsBracedArgumentsWhole()
        {
            // Neither the parentheses in the quoted name nor the commas and quotes inside the
            // braces split arguments, so exactly three values come back, each as written.
            var function = ParserFactory.Instance.Create("GTS").Parse("=GTS(\"行情(日)\",{\"TRADINGDAY='2024-01-05'\",\"SECUCODE IN ('1','2')\"},{})", "Mapping");

            Assert.Equal("GTS", function.Name);
            Assert.Equal(new[] { "\"行情(日)\"", "{\"TRADINGDAY='2024-01-05'\",\"SECUCODE IN ('1','2')\"}", "{}" }, Values(function));
        }

        [Fact]
        public void FactoryGivesNullForAnUnknownParser()
        {
            // An unknown parser name gives null rather than an exception.
            Assert.Null(ParserFactory.Instance.Create("Unknown"));
        }

        [Fact]
        public void QuoteAwareSplitterStripsQuotesAndKeepsQuotedCommas()
        {
            // The string form strips quotes and the space after a comma, so "\"a,b\", c" gives a,b
            // and c. The char-array form keeps the quotes and groups on braces, so the commas
            // inside both stay put.
            Assert.Equal(new[] { "a,b", "c" }, ParserBase.ParseParametersToList("\"a,b\", c"));
            Assert.Equal(new[] { "\"a,b\"", "{x,y}" }, ParserBase.ParseParametersToList("\"a,b\",{x,y}".ToCharArray()));
        }
    }
}
