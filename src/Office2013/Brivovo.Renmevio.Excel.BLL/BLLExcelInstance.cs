/*
 * Exposes three process-wide initializers, each created on first read by the shared
 * ExcelInitializerFactory instance for its InitializerType and then kept in a static field, so
 * later reads return the same object. The three getters do not depend on each other and can be
 * read in any order.
 */
using Brivovo.Renmevio.Excel.BLL.Initialize;
using Brivovo.Renmevio.Office.BLL.Initialize;
using Brivovo.Renmevio.Office.Core.Utils;

namespace Brivovo.Renmevio.Excel.BLL
{
    public static class BLLExcelInstance
    {

        private static InitializerBase _ApplicationInitializer;
        private static InitializerBase _OfficeSettingsInitializer;
        private static InitializerBase _ExcelDataInitializer;

        public static InitializerBase ApplicationInitializer
        {
            get
            {
                // The ??= pattern calls Create only while the field is still null, so if Create
                // returns null the next read calls it again.
                return _ApplicationInitializer ?? (_ApplicationInitializer = Singleton<ExcelInitializerFactory>.Instance.Create(InitializerType.Application));

            }
        }
        public static InitializerBase OfficeSettingsInitializer
        {
            get
            {
                return _OfficeSettingsInitializer ?? (_OfficeSettingsInitializer = Singleton<ExcelInitializerFactory>.Instance.Create(InitializerType.OfficeSettings));
            }
        }
        public static InitializerBase ExcelDataInitializer
        {
            get
            {
                return _ExcelDataInitializer ?? (_ExcelDataInitializer = Singleton<ExcelInitializerFactory>.Instance.Create(InitializerType.ExcelData));
            }
        }

    }
}
