/*
 * Exercises the indicator-to-function mapping in the shared IFMappingOperator.DefaultInstance. An
 * indicator code that already has a mapping resolves to its function. A new code is matched by its
 * parameter types against the function catalogue in FFMappingOperator.BrivovoInstance, and the
 * match is then registered. Parameter values fill both the function's parameters and its target
 * call. Both operators are process-wide instances, so every test that adds a mapping or a
 * catalogue entry removes it in a finally block, leaving the data unchanged for the other tests.
 */
using System.Collections.Generic;
using System.Linq;
using Brivovo.Renmevio.Excel.BLL.OfficeData;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Tools.IndexManager.Domain;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class IFMappingTests
    {
        /// <summary>
        /// Builds an indicator with one merge parameter per given type, named "P" plus that type.
        /// For example, Indicator("X", "1", "3") has parameters P1 of type "1" and P3 of type "3".
        /// </summary>
        private static SysIndexObj Indicator(string code, params string[] sqlTypes)
        {
            return new SysIndexObj { IndicatorCode = code, MergeParamterList = sqlTypes.Select(t => new IndexParamMap { Name = "P" + t, Type = t }).ToList() };
        }

        [Fact]
        public void MappedIndicatorGivesItsFunction()
        {
            Assert.Equal("BRV_QUOTE", IFMappingOperator.DefaultInstance.GetFunctionByIndicator(Indicator("CLOSEPRICE")).Name);
        }

        [Fact]
        public void NewIndicatorIsMatchedByParameterTypesAndRegistered()
        {
            try
            {
                // TEST_IND has no mapping yet, so the lookup has to choose a function by the types
                // "1" and "3". The second assertion shows the chosen function was stored as a new
                // mapping.
                var function = IFMappingOperator.DefaultInstance.GetFunctionByIndicator(Indicator("TEST_IND", "1", "3"));

                Assert.Equal("BRV_QUOTE", function.Name);
                Assert.Equal("BRV_QUOTE", IFMappingOperator.DefaultInstance.GetIndicator("TEST_IND").FunctionName);
            }
            finally
            {
                // Removes the registered mapping even when an assertion fails; the check after the
                // finally block confirms Remove leaves no mapping for the code.
                IFMappingOperator.DefaultInstance.Remove(new List<string> { "TEST_IND" });
            }
            Assert.Null(IFMappingOperator.DefaultInstance.GetIndicator("TEST_IND"));
        }

        [Fact]
        public void NewIndicatorSkipsFunctionsWithoutParametersAndMayOmitAnUntypedLastOne()
        {
            // Adds two catalogue entries: TEST_UNIT, whose three parameters end with one of empty
            // type, and TEST_NONE, with no parameters at all. The indicator carries only type "1",
            // and TEST_UNIT is still the expected match.
            FFMappingOperator.BrivovoInstance.Add(new[]
            {
                new FFMappingFunction { Name = "TEST_UNIT", Category = "Brivovo", TargetFunction = new FFMappingFunctionTargetFunction(),
                    Parameters = new[] { new FFMappingFunctionParameter { SqlType = "1" }, new FFMappingFunctionParameter { SqlType = "99" }, new FFMappingFunctionParameter { SqlType = "" } } },
                new FFMappingFunction { Name = "TEST_NONE", Category = "Brivovo", TargetFunction = new FFMappingFunctionTargetFunction(), Parameters = new FFMappingFunctionParameter[0] }
            });
            try
            {
                Assert.Equal("TEST_UNIT", IFMappingOperator.DefaultInstance.GetFunctionByIndicator(Indicator("TEST_IND", "1")).Name);
            }
            finally
            {
                IFMappingOperator.DefaultInstance.Remove(new List<string> { "TEST_IND" });
                // Catalogue entries are removed by pairs of function name and category.
                FFMappingOperator.BrivovoInstance.Remove(new Dictionary<string, string> { { "TEST_UNIT", "Brivovo" }, { "TEST_NONE", "Brivovo" } });
            }
        }

        [Fact]
        public void IndicatorWithoutMatchingFunctionIsNotRegistered()
        {
            // No function is expected to match type "7", so the lookup gives null and nothing is
            // stored under the code.
            Assert.Null(IFMappingOperator.DefaultInstance.GetFunctionByIndicator(Indicator("TEST_NONE", "7")));
            Assert.Null(IFMappingOperator.DefaultInstance.GetIndicator("TEST_NONE"));
        }

        [Fact]
        public void ParameterValuesGiveTheFullFunction()
        {
            var values = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("1", "000001"),
                new KeyValuePair<string, string>("3", "2024-01-05"),
                new KeyValuePair<string, string>("99", "CLOSEPRICE")
            };

            // Values are keyed by parameter type. The function's parameters come back in the order
            // 99, 1, 3. The target parameters begin with the quoted name "GTC_QTE", followed by
            // the values in the order 1, 99, 3.
            var function = IFMappingOperator.DefaultInstance.GetFunctionByIndicator(Indicator("CLOSEPRICE"), values);

            Assert.Equal(new[] { "CLOSEPRICE", "000001", "2024-01-05" }, function.Parameters.Select(p => p.Value));
            Assert.Equal(new[] { "\"GTC_QTE\"", "000001", "CLOSEPRICE", "2024-01-05" }, function.TargetFunction.TargetParameters.Select(p => p.Value));

            // Five values now face a function whose three parameters were filled above, and the
            // lookup gives null rather than a partly filled function.
            values.Add(new KeyValuePair<string, string>("4", "x"));
            values.Add(new KeyValuePair<string, string>("5", "y"));
            Assert.Null(IFMappingOperator.DefaultInstance.GetFunctionByIndicator(Indicator("CLOSEPRICE"), values));
        }
    }
}
