/*
 * Holds a security code and optional end date taken from function arguments.
 */
namespace Brivovo.Renmevio.Excel.BLL.Functions
{
    public class CommonParameterEntity
    {
        public string GACode { get; set; }
        public string EndDate { get; set; }
    }
}
