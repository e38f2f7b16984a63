/*
 * Tests GTCBase.GetValue over the sample data: by function name and arguments, by a whole formula
 * string, macro indicators, the empty value for misses and the setting that changes it, an untyped
 * last parameter left out, and null for an unknown function.
 */
using Brivovo.Renmevio.Excel.BLL.Functions;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.Core.Consts;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class GtcTests
    {
        public GtcTests()
        {
            var started = TestHost.Excel;
        }

        [Fact]
        public void IndicatorValueByNameAndByFormula()
        {
            Assert.Equal(15.0, GTCBase.GetValue("GTC_QTE", "000001", "CLOSEPRICE", "2024-01-05"));
            // A security given by its name instead of its code resolves to the same data; the
            // quotes are stripped.
            Assert.Equal(24.5, GTCBase.GetValue("=GTC_QTE(\"浦发银行\",\"OPENPRICE\",\"2024-01-05\")"));
        }

        [Fact]
        public void MacroIndicatorValue()
        {
            Assert.Equal(-0.8, GTCBase.GetValue("GTC_MACRO", "M001", "2024-01-31"));
        }

        [Fact]
        public void UnknownSecurityIndicatorOrDateGivesTheEmptyValue()
        {
            // An unknown security or indicator gives 0, the empty value under the default setting.
            Assert.Equal(0, GTCBase.GetValue("GTC_QTE", "999999", "CLOSEPRICE", "2024-01-05"));
            Assert.Equal(0, GTCBase.GetValue("GTC_QTE", "000001", "NOPE", "2024-01-05"));
            // With EmptyOption set to Null, a date without data gives null instead.
            SettingsTests.WithSetting(ConstOfficeSettings.SystemSettingKey, "{\"EmptyOption\":\"Null\"}",
                () => Assert.Null(GTCBase.GetValue("GTC_QTE", "000001", "CLOSEPRICE", "2023-12-01")));
        }

        [Fact]
        public void UntypedLastParameterMayBeOmitted()
        {
            // An empty SqlType marks the parameter as untyped.
            var unit = new FFMappingFunctionParameter { Name = "Unit", SqlType = "" };
            var function = FFMappingOperator.BrivovoInstance.GetFunction("GTC_QTE", "Indictor");
            function.Name = "GTC_TEST";
            function.TargetFunction = new FFMappingFunctionTargetFunction();
            // Unit becomes a fourth parameter, while the call below passes only three arguments.
            function.Parameters = new[] { function.Parameters[0], function.Parameters[1], function.Parameters[2], unit };
            // Add saves to the mapping file, so the finally block removes the function again.
            FFMappingOperator.BrivovoInstance.Add(function);
            try
            {
                // the empty value of the data, where a failed lookup gives null
                Assert.Equal(0, GTCBase.GetValue("GTC_TEST", "000001", "CLOSEUNIT", "2024-01-05"));
            }
            finally
            {
                FFMappingOperator.BrivovoInstance.Remove(new System.Collections.Generic.Dictionary<string, string> { { "GTC_TEST", "Indictor" } });
            }
        }

        [Fact]
        public void UnknownFunctionGivesNull()
        {
            // An unmapped function name gives null rather than the empty value.
            Assert.Null(GTCBase.GetValue("GTC_NOPE", "000001", "CLOSEPRICE"));
        }
    }
}
