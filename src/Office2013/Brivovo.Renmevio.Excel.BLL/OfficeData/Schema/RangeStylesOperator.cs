/*
 * Looks up named cell styles in an XML file and applies them to Excel ranges. One default instance
 * is built from a mapped path and loads the file in its constructor. GetRangeStyle finds a style
 * by ID through GetAllStyles and caches each hit in DomainCache under a key built from the ID. The
 * static SetRangeStyle copies the first content entry of that style onto a Range, and
 * ClearItemCache drops one cached entry so the next lookup reads the file again.
 */
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Utils;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brivovo.Renmevio.Excel.BLL.OfficeData.Schema
{
    public class RangeStylesOperator : OperatorBase
    {
        const string StyleCacheKey = "5C5229CE-D67B-480A-8A48-B02347FC57-{0}";
        protected string xmlFilePath;
        protected System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();

        internal RangeStylesOperator(string filePath)
        {
            // XmlDocument.Load throws when the file is missing or not well-formed, so a bad path
            // fails at construction rather than at the first lookup.
            xmlDocument.Load(filePath);
            xmlFilePath = filePath;
        }

        private static RangeStylesOperator _defaultInstance;

        public static RangeStylesOperator DefaultInstance
        {
            get
            {
                // Built once on first access and reused afterwards; every SetRangeStyle call goes
                // through this instance.
                _defaultInstance = _defaultInstance ?? Instance(RuntimeHelper.MapRootPath(ConstPath.RangeStylesXmlPath));
                return _defaultInstance;
            }
        }

        protected static RangeStylesOperator Instance(string filePath)
        {
            return new RangeStylesOperator(filePath);
        }
        public IEnumerable<StylesStyle> GetAllStyles()
        {
            // A file with no Style elements leaves Items null, which becomes an empty array so
            // callers can enumerate without a null check.
            return Read<Styles>(xmlFilePath).Items ?? new StylesStyle[0];
        }

        #region 读取区域Style
        public StylesStyle GetRangeStyle(string code)
        {
            var cacheKey = string.Format(StyleCacheKey, code);
            if (!DomainCache.Contains(cacheKey))
            {
                if (string.IsNullOrEmpty(code))
                {
                    return null;
                }
                var allStyles = GetAllStyles();
                // Matching ignores case, so code "header" finds StyleID "HEADER", and with
                // duplicate IDs the first one in file order wins. Misses are not cached, so an
                // unknown code reads the file again on every call.
                var data = allStyles.FirstOrDefault(style => string.Compare(style.StyleID, code, true) == 0);
                if (data != null)
                {
                    DomainCache.SetData(cacheKey, data);
                }
                return data;
            }
            else
            {
                return DomainCache.GetData(cacheKey) as StylesStyle;
            }
        }
        public static void SetRangeStyle(Range range, string styleId)
        {
            var styleInfo = DefaultInstance.GetRangeStyle(styleId);
            // Only StyleContent[0] is used. Its string values go straight to the Excel properties,
            // which convert them. Convert.ToBoolean gives false for null, parses "true"/"false" in
            // any case, and throws FormatException on other text. Horizontal alignment is centred
            // only for the exact, case-sensitive value "xlCenter"; anything else aligns left.
            if (styleInfo != null)
            {
                // 字体颜色
                range.Font.ColorIndex = styleInfo.StyleContent[0].FontColorIndex;
                // 字体大小
                range.Font.Size = styleInfo.StyleContent[0].FontSize;
                // 是否下划线
                range.Font.Underline = Convert.ToBoolean(styleInfo.StyleContent[0].Underline);
                // 字体名称
                range.Font.Name = styleInfo.StyleContent[0].FontName;
                // 单元格颜色
                range.Cells.Interior.ColorIndex = styleInfo.StyleContent[0].InteriorColor;
                // 单元格边框样式
                range.Borders.LineStyle = styleInfo.StyleContent[0].BordersLineStyle;
                // 水平对齐方式: center == -4108,left = -4131
                range.HorizontalAlignment = styleInfo.StyleContent[0].HorizontalAlignment == "xlCenter" ? XlHAlign.xlHAlignCenter : XlHAlign.xlHAlignLeft;
                if (!string.IsNullOrEmpty(styleInfo.StyleContent[0].ColumnWidth))
                {
                    // 单元格宽度
                    range.ColumnWidth = styleInfo.StyleContent[0].ColumnWidth;
                }
                if (Convert.ToBoolean(styleInfo.StyleContent[0].AutoFit))
                {
                    range.EntireColumn.AutoFit();
                }
                // 单元格换行
                if (Convert.ToBoolean(styleInfo.StyleContent[0].WrapText))
                {
                    // WrapText is only ever switched on here, so a style whose WrapText is false
                    // leaves the range's existing setting as it is.
                    range.WrapText = true;
                }
            }
        }
        #endregion


        protected void ClearItemCache(string code)
        {
            var cacheKey = string.Format(StyleCacheKey, code);
            DomainCache.Clear(cacheKey);
        }
    }


}
