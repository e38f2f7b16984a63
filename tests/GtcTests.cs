using Brivovo.Renmevio.Excel.BLL.Functions;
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
            Assert.Equal(0, GTCBase.GetValue("GTC_QTE", "999999", "CLOSEPRICE", "2024-01-05"));
            Assert.Equal(0, GTCBase.GetValue("GTC_QTE", "000001", "NOPE", "2024-01-05"));
            SettingsTests.WithSetting(ConstOfficeSettings.SystemSettingKey, "{\"EmptyOption\":\"Null\"}",
                () => Assert.Null(GTCBase.GetValue("GTC_QTE", "000001", "CLOSEPRICE", "2023-12-01")));
        }

        [Fact]
        public void UnknownFunctionGivesNull()
        {
            Assert.Null(GTCBase.GetValue("GTC_NOPE", "000001", "CLOSEPRICE"));
        }
    }
}
