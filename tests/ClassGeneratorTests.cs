/*
 * Checks that TemplateParser.BuildClass for the Brivovo category writes a generated C# source with
 * wrappers for mapped and financial functions, and returns the path of a .bat that packs it.
 */
using System.IO;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Template;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class ClassGeneratorTests
    {
        [Fact]
        public void BuildClassWritesTheMappedAndFinancialFunctionsAndThePackingBat()
        {
            var started = TestHost.Excel;

            var bat = TemplateParser.BuildClass("Brivovo");

            // The generated source sits at the bat's path with its trailing ".bat" cut off.
            var dna = File.ReadAllText(bat.Substring(0, bat.Length - ".bat".Length));
            Assert.Contains("public static class BrivovoExtensions", dna);
            Assert.Contains("public static object BRV_QUOTE([ExcelArgument(Description = @\"指标\")] object Indicator,", dna);
            Assert.Contains("return GTCBase.GetValue(\"GTC_QTE\",SecuCode,Indicator,TradingDay);", dna);
            Assert.Contains("[ExcelFunction(Category = \"brivovo\", Description = @\"现值\")]", dna);
            Assert.Contains("public static object FIN_PV(object rate,object nper,object @value)", dna);
            Assert.Contains("return FIN_PV(rate,nper,@value);", dna);
            // The macro function GTC_MACRO must not be written into the generated class.
            Assert.DoesNotContain("GTC_MACRO", dna);
            Assert.Contains("call ExcelDnaPack.exe", File.ReadAllText(bat));
        }
    }
}
