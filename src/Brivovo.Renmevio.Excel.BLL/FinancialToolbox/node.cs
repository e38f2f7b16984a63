/*
 * Node of a doubly linked list, each carrying three strings.
 */
namespace Brivovo.Renmevio.Excel.BLL.FinancialToolbox
{
    public class node
    {
        public node next;
        public node prev;
        public string[] item = new string[3];
    }
}
