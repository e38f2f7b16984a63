/*
 * Reads and writes template rows of OFFICE_TEMPLATEINFO and category rows of OFFICE_TEMPLATETYPE,
 * using Database.Query for reads and Database.Execute for writes, with positional @p0, @p1…
 * placeholders bound in argument order. Single-template lookups share the SelectTemplates column
 * list and go through ToTemplateInfo, which keeps only the first row. Each write returns true only
 * when Execute reports exactly one affected row, so an unknown id gives false rather than an
 * error. Creating a template fills in a missing Id on the caller's object before the insert.
 */
using System;
using System.Data;
using System.Linq;
using Brivovo.Renmevio.Office.Data.Entity;

namespace Brivovo.Renmevio.Office.Data
{
    /// <summary>
    /// 本地 Excel 模板目录：模板与模板分类
    /// </summary>
    public static class ExcelTemplateDao
    {
        /// <summary>
        /// ToTemplateInfo reads these exact column names, so a column renamed or dropped here must
        /// change there too.
        /// </summary>
        private const string SelectTemplates = "SELECT ID, TEMPNUM, TEMPNAME, CATEGORYCODE, RELATIVEPATH, VERNUM, TEMPSTATUS FROM OFFICE_TEMPLATEINFO";

        public static OfficeTemplateInfo SelectTemplateInfoById(string id)
        {
            // No matching row gives null, because ToTemplateInfo ends in FirstOrDefault.
            return ToTemplateInfo(Database.Query(SelectTemplates + " WHERE ID = @p0", id));
        }

        public static OfficeTemplateInfo SelectTemplateInfoByTempNum(string tempNum)
        {
            return ToTemplateInfo(Database.Query(SelectTemplates + " WHERE TEMPNUM = @p0", tempNum));
        }

        /// <summary>
        /// 模板列表，categoryCodes 为逗号分隔的分类编码，空时为全部
        /// </summary>
        public static DataTable GetTemplateList(string categoryCodes)
        {
            // Example: "A01,,B02 " splits to A01 and B02, each trimmed and boxed as object so the
            // array can be passed as the parameter list; null or an empty string gives no codes,
            // and then every template is returned.
            var codes = (categoryCodes ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => (object)c.Trim()).ToArray();
            if (codes.Length == 0)
                return Database.Query(SelectTemplates + " ORDER BY TEMPNUM");
            // One placeholder per code, so two codes give "@p0,@p1", bound to codes[0] and
            // codes[1] in that order.
            var names = string.Join(",", codes.Select((c, i) => "@p" + i));
            return Database.Query(SelectTemplates + " WHERE CATEGORYCODE IN (" + names + ") ORDER BY TEMPNUM", codes);
        }

        public static bool CreateNewTemplateInfo(OfficeTemplateInfo info)
        {
            // The generated Id is set on the passed object, so after the call the caller holds the
            // key that was inserted.
            if (string.IsNullOrEmpty(info.Id))
                info.Id = Guid.NewGuid().ToString();
            // Argument order must follow @p0..@p6 in the VALUES list.
            return Database.Execute("INSERT INTO OFFICE_TEMPLATEINFO (ID, TEMPNUM, TEMPNAME, CATEGORYCODE, RELATIVEPATH, VERNUM, TEMPSTATUS) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                info.Id, info.TempNum, info.TempName, info.CategoryCode, info.RelativePath, info.VerNum, info.TempStatus) == 1;
        }

        public static bool UpdateTemplateInfo(OfficeTemplateInfo info)
        {
            // Id goes in as @p0 for the WHERE clause, and every other column is overwritten from
            // info; an Id with no row gives false.
            return Database.Execute("UPDATE OFFICE_TEMPLATEINFO SET TEMPNUM = @p1, TEMPNAME = @p2, CATEGORYCODE = @p3, RELATIVEPATH = @p4, VERNUM = @p5, TEMPSTATUS = @p6 WHERE ID = @p0",
                info.Id, info.TempNum, info.TempName, info.CategoryCode, info.RelativePath, info.VerNum, info.TempStatus) == 1;
        }

        /// <summary>
        /// 同一分类下是否已有同名的其它模板
        /// </summary>
        public static bool CheckTemplateNameIsExist(string templateName, string categoryCode, string templateId)
        {
            // The ID <> @p2 condition leaves out the template being edited, so it is not reported
            // as clashing with its own name; a null templateId is sent as an empty string.
            return Database.Query("SELECT 1 FROM OFFICE_TEMPLATEINFO WHERE TEMPNAME = @p0 AND CATEGORYCODE = @p1 AND ID <> @p2",
                templateName, categoryCode, templateId ?? string.Empty).Rows.Count > 0;
        }

        public static bool DeleteTemplateInfo(string id)
        {
            return Database.Execute("DELETE FROM OFFICE_TEMPLATEINFO WHERE ID = @p0", id) == 1;
        }

        /// <summary>
        /// 取消新建的模板分类
        /// </summary>
        public static bool DeleteNewRecordType(string id)
        {
            return Database.Execute("DELETE FROM OFFICE_TEMPLATETYPE WHERE ID = @p0", id) == 1;
        }

        public static bool CreateTemplateTypeInfo(string name, string code, string pcode)
        {
            // The new GUID is not returned, so a caller that needs the category's id has to read
            // it back, for example from GetTemplateCategoryList.
            return Database.Execute("INSERT INTO OFFICE_TEMPLATETYPE (ID, TYPENAME, TYPECODE, PTYPECODE) VALUES (@p0, @p1, @p2, @p3)",
                Guid.NewGuid().ToString(), name, code, pcode) == 1;
        }

        public static bool UpdateTemplateTypeInfo(string id, string name, string code, string pcode)
        {
            return Database.Execute("UPDATE OFFICE_TEMPLATETYPE SET TYPENAME = @p1, TYPECODE = @p2, PTYPECODE = @p3 WHERE ID = @p0", id, name, code, pcode) == 1;
        }

        public static DataTable GetTemplateCategoryList()
        {
            return Database.Query("SELECT ID, TYPENAME, TYPECODE, PTYPECODE FROM OFFICE_TEMPLATETYPE ORDER BY TYPECODE");
        }

        private static OfficeTemplateInfo ToTemplateInfo(DataTable table)
        {
            // TEMPSTATUS must come back as a non-null 64-bit integer, since Field<long> throws on
            // DBNull or on another boxed type, and it is then narrowed to int.
            return table.AsEnumerable().Select(row => new OfficeTemplateInfo
            {
                Id = row.Field<string>("ID"),
                TempNum = row.Field<string>("TEMPNUM"),
                TempName = row.Field<string>("TEMPNAME"),
                CategoryCode = row.Field<string>("CATEGORYCODE"),
                RelativePath = row.Field<string>("RELATIVEPATH"),
                VerNum = row.Field<string>("VERNUM"),
                TempStatus = (int)row.Field<long>("TEMPSTATUS")
            }).FirstOrDefault();
        }
    }
}
