/*
 * Covers the office settings store and the install settings. It checks plain and typed reads (a
 * typed read parses a JSON value into SystemSetting), adding and removing keys, and how FixValue
 * turns empty input into a value according to the system setting's EmptyOption. WithSetting
 * changes one key only for the length of an action, and the start tests reuse it.
 */
using System.Collections.Generic;
using Brivovo.Renmevio.Excel.BLL.OfficeData;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Entity.Config;
using Xunit;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Saves the key's current entry before overwriting it. After the action it puts that entry
        /// back, or removes the key if there was none, so a failing assertion inside the action
        /// still leaves the settings as they were found.
        /// </summary>
        internal static void WithSetting(string key, string value, System.Action action)
        {
            var original = OfficeSettingsOperator.DefaultInstance.GetConfiguration(key);
            OfficeSettingsOperator.DefaultInstance.Add(new[] { new ConfigurationAdd { Key = key, Value = value } });
            try
            {
                action();
            }
            finally
            {
                if (original != null)
                    OfficeSettingsOperator.DefaultInstance.Add(new[] { original });
                else
                    OfficeSettingsOperator.DefaultInstance.Remove(new List<string> { key });
            }
        }

        [Fact]
        public void SettingsAreReadTypedAddedAndRemoved()
        {
            Assert.Equal("2", OfficeSettingsOperator.DefaultInstance.GetConfiguration("multithreadedcalculation").Value);
            Assert.Equal(EmptyType.Skip, OfficeSettingsOperator.DefaultInstance.GetConfiguration<SystemSetting>(ConstOfficeSettings.SystemSettingKey).EmptyOption);

            WithSetting("TestKey", "TestValue", () => Assert.Equal("TestValue", OfficeSettingsOperator.DefaultInstance.GetConfiguration("TestKey").Value));

            Assert.Null(OfficeSettingsOperator.DefaultInstance.GetConfiguration("TestKey"));
            // A missing key also gives null in the typed form.
            Assert.Null(OfficeSettingsOperator.DefaultInstance.GetConfiguration<SystemSetting>("TestKey"));
        }

        [Theory]
        [InlineData("Skip", 0, "")]
        [InlineData("String", "", "")]
        [InlineData("Null", null, null)]
        public void EmptyValuesFollowTheEmptyOption(string option, object emptyNumber, object emptyText)
        {
            WithSetting(ConstOfficeSettings.SystemSettingKey, "{\"EmptyOption\":\"" + option + "\"}", () =>
            {
                var settings = OfficeSettingsOperator.DefaultInstance;
                Assert.Equal(emptyNumber, settings.FixValue("double", null));
                Assert.Equal(emptyText, settings.FixValue("string", ""));
                Assert.Equal(1.5, settings.FixValue("double", 1.5));
                Assert.Equal("1.5", settings.FixValue("string", 1.5));
            });
        }

        [Fact]
        public void InstallSettingsAreReadAndUpdated()
        {
            // Keys are matched without regard to case, so "version" finds "Version", and a missing
            // key gives an empty string.
            Assert.Equal("1.0.0", InstallSettings.Get("version"));
            Assert.Equal(string.Empty, InstallSettings.Get("Missing"));

            // GetOriginalAndUpdate returns the old value and stores the new one; the finally block
            // writes 1.0.0 back for the other tests.
            Assert.Equal("1.0.0", InstallSettings.GetOriginalAndUpdate("Version", "2.0.0"));
            try
            {
                Assert.Equal("2.0.0", InstallSettings.Get("Version"));
                Assert.Equal("Excel", InstallSettings.Get("Product"));
            }
            finally
            {
                InstallSettings.Update("Version", "1.0.0");
            }
        }
    }
}
