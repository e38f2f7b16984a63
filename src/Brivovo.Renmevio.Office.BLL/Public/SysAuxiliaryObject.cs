/******************************************************
 * 注释日志
 * 内容：系统辅助对象类，用于辅助使用的对象或池对象
 * 日期：2012年6月2日
 * 版本：1.0
 ******************************************************/
namespace Brivovo.Renmevio.Excel.BLL.Utils
{
    /// <summary>
    /// Holds four default argument strings in one static array shared by the whole process; their
    /// position in the array is their only label.
    /// </summary>
    public class SysAuxiliaryObject
    {
        /// <summary>
        /// 参数默认值
        /// </summary>
        public static object[] DefaultParamters = { "DAY", "0", "LISTEDFIRST", "IND-GROUPING" }; 
    }
}
