/*
 * Exercises the converters from ConvertorFactory: the GAFunction form rewrites a Wind formula into
 * a GA call through the Wind item mapping file, the CSharp form renders a mapped function as a
 * call of its target with reordered arguments, and an unknown language gives null.
 */
using System.IO;
using Brivovo.Renmevio.Excel.BLL.Functions.Convertor;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Utils;
using Xunit;
using WindItemGAIndicatorMapping = Brivovo.Renmevio.Excel.BLL.OfficeData.ItemsMapping.WindItemGAIndicatorMapping;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class ConvertorTests
    {
        [Fact]
        public void GaFormMapsWindItemsToGaIndicators()
        {
            var convertor = Singleton<ConvertorFactory>.Instance.Create("GAFunction");

            // "close" maps to CLOSEPRICE through the mapping file, and the quotes around every
            // argument are dropped.
            Assert.Equal("GTC_QTE(000001,CLOSEPRICE,2024-01-05)", convertor.GenerateTargetFunction("=WSS(\"000001\",\"close\",\"2024-01-05\")", "Wind"));
            // An item with no mapping entry passes through unchanged.
            Assert.Equal("GTC_QTE(000001,unknownitem,2024-01-05)", convertor.GenerateTargetFunction("=WSS(\"000001\",\"unknownitem\",\"2024-01-05\")", "Wind"));
            // The cast picks the overload that takes a function object; a null function gives
            // null.
            Assert.Null(convertor.GenerateTargetFunction((FFMappingFunction)null));
        }

        [Fact]
        public void EachMappingFileMapsItsOwnItems()
        {
            // A second mapping file, TestItems.xml, built from the {0} pattern of the mapping
            // path.
            var otherFile = RuntimeHelper.MapRootPath(string.Format(ConstPath.WindItemGAIndicatorMapping, "TestItems"));
            File.WriteAllText(otherFile, "<Configuration><Add Key=\"close\" Value=\"PE\" /></Configuration>");
            try
            {
                // The same key gives CLOSEPRICE from WindItems and PE from TestItems, so a lookup
                // depends on the file as well as the item.
                Assert.Equal("CLOSEPRICE", WindItemGAIndicatorMapping.ReturnIndicator("close", "WindItems"));
                Assert.Equal("PE", WindItemGAIndicatorMapping.ReturnIndicator("close", "TestItems"));
            }
            finally
            {
                // Deleted in finally so the extra file does not outlive the test.
                File.Delete(otherFile);
            }
        }

        [Fact]
        public void CSharpFormCallsTheTargetWithTheParameterNames()
        {
            var convertor = Singleton<ConvertorFactory>.Instance.Create("CSharp");

            var full = convertor.BuildFullFunction("BRV_QUOTE(indicator,code,day)", "Brivovo");

            // The target mapping reorders the arguments: BRV_QUOTE(indicator,code,day) becomes the
            // GetValue call for GTC_QTE with code ahead of indicator.
            Assert.Equal("GTCBase.GetValue(\"GTC_QTE\",code,indicator,day)", convertor.GenerateTargetFunction(full));
        }

        [Fact]
        public void CSharpFormOfAFunctionWithoutTargetCallsTheFunctionItself()
        {
            var convertor = Singleton<ConvertorFactory>.Instance.Create("CSharp");

            // A function without a target comes back as a call of itself, with the space after the
            // comma removed.
            Assert.Equal("Helper.Round(price,2)", convertor.GenerateTargetFunction(convertor.BuildFullFunction("Helper.Round(price, 2)", "Brivovo")));
        }

        [Fact]
        public void TargetParameterTakesEveryParameterOfItsRange()
        {
            var function = new FFMappingFunction
            {
                Name = "F",
                Parameters = new[] { new FFMappingFunctionParameter { Name = "a" }, new FFMappingFunctionParameter { Name = "b" }, new FFMappingFunctionParameter { Name = "c" } },
                TargetFunction = new FFMappingFunctionTargetFunction
                {
                    Name = "G",
                    TargetParameters = new[] { new FFMappingFunctionTargetFunctionTargetParameter { SubRelatedParameters = "2" }, new FFMappingFunctionTargetFunctionTargetParameter { SubRelatedParameters = "0,-1" } }
                }
            };
            var convertor = Singleton<ConvertorFactory>.Instance.Create("CSharp");

            // SubRelatedParameters indexes Parameters: "2" gives c, and "0,-1" runs from the first
            // to the last, giving a,b,c, so the call is G(c,a,b,c).
            Assert.Equal("G(c,a,b,c)", convertor.GenerateTargetFunction(convertor.BuildFullFunction(function)));
        }

        [Fact]
        public void FactoryGivesNullForAnUnknownLanguage()
        {
            Assert.Null(Singleton<ConvertorFactory>.Instance.Create("None"));
        }
    }
}
