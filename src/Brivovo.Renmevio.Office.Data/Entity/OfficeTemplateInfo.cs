namespace Brivovo.Renmevio.Office.Data.Entity
{
    /// <summary>
    /// Excel 模板信息（本地模板目录）
    /// </summary>
    public class OfficeTemplateInfo
    {
        public string Id { get; set; }

        /// <summary>
        /// 模板编码
        /// </summary>
        public string TempNum { get; set; }

        public string TempName { get; set; }

        public string CategoryCode { get; set; }

        /// <summary>
        /// 模板在 FTP 上的地址
        /// </summary>
        public string RelativePath { get; set; }

        public string VerNum { get; set; }

        public int TempStatus { get; set; }
    }
}
