/*
 * Generic text and value pair; the parameterless constructor lets deserializers create it.
 */
namespace Brivovo.Renmevio.Office.Core.Entity
{
    /// <summary>
    /// 键值对（以 JSON 保存在配置中）
    /// </summary>
    public class ExcelKeyValueType<TKey, TValue>
    {
        public ExcelKeyValueType()
        {
        }

        /// <summary>
        /// Takes the value first and the text second.
        /// </summary>
        public ExcelKeyValueType(TValue value, TKey text)
        {
            Value = value;
            Text = text;
        }

        public TKey Text { get; set; }

        public TValue Value { get; set; }
    }
}
