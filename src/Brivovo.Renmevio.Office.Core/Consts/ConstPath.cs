/*
 * Paths relative to the install folder for the add-in's settings, mapping, style, template,
 * generated-output and database files; tests resolve them with RuntimeHelper.MapRootPath.
 */
namespace Brivovo.Renmevio.Office.Core.Consts
{
    /// <summary>
    /// 安装目录下的文件路径（相对路径）
    /// </summary>
    public static class ConstPath
    {
        public const string OfficeSettingsXmlPath = "Office/Excel/Config/OfficeSettings.xml";

        /// <summary>
        /// {0}: 映射文件名（不含扩展名）
        /// </summary>
        public const string WindItemGAIndicatorMapping = "Office/Excel/Config/ItemsMapping/{0}.xml";

        public const string IFmappingXmlPath = "Office/Excel/Config/IFMapping.xml";

        /// <summary>
        /// FFMappingOperator.BrivovoInstance saves its added and removed functions back to this
        /// file.
        /// </summary>
        public const string BrivovoFFmappingXmlPath = "Office/Excel/Config/FFMapping/Brivovo.xml";

        public const string ThirdPartyFFmappingXmlPath = "Office/Excel/Config/FFMapping/ThirdParty.xml";

        public const string RangeStylesXmlPath = "Office/Excel/Config/RangeStyles.xml";

        public const string FunctiontemplateTplPath = "Office/Excel/Tools/Template/Function.tpl";

        public const string XlltemplateTplPath = "Office/Excel/Tools/Template/Class.tpl";

        /// <summary>
        /// {0}: 类别
        /// </summary>
        public const string ExcelDnaOutputPath = "Office/Excel/Tools/{0}.dna";

        /// <summary>
        /// 数据服务的本地数据库及其结构
        /// </summary>
        public const string DatabasePath = "Office/Data/Renmevio.db";

        /// <summary>
        /// Schema for the database at DatabasePath.
        /// </summary>
        public const string DatabaseSchemaPath = "Office/Data/Schema.sql";
    }
}
