    /*
     * OperationRecorder exposes one shared static Stack, a last-in-first-out store of three-string
     * entries built as a doubly linked list between two sentinel nodes, head and foot. Push links
     * a new node right after head and Pop unlinks and returns the node after head, so pushing A
     * then B makes Pop return B first; size counts the entries.
     */
    using System.Collections.Generic;


    namespace Brivovo.Renmevio.Excel.BLL.FinancialToolbox
    {
        public class OperationRecorder
        {
            public OperationRecorder()
            {
            }
            public static Stack st = new Stack();
        }
        public class Stack
        {
            public int size;    //堆栈的大小
            public node head;   //头结点
            public node foot;   //尾节点

            /// <summary>
            /// 初始化，new整个链表
            /// </summary>
            public Stack()
            {
                // The sentinels are linked to each other so Push and Pop never need a separate
                // empty-list case.
                size = 0;
                head = new node();
                foot = new node();
                head.next = foot;
                foot.prev = head;

            }
            /// <summary>
            /// 入栈
            /// </summary>
            public void Push(string[] items)
            {
                // Only the first three strings of items are copied, so the array needs at least
                // three elements.
                size++;
                node addNode = new node();    //创建新的节点
                addNode.item[0] = items[0];
                addNode.item[1] = items[1];
                addNode.item[2] = items[2];
                // head.next must be read and its prev updated before head.next is overwritten;
                // swapping the last two lines would make the new node's prev point to itself.
                addNode.next = head.next;   //头节点之后的节点赋值给新节点
                addNode.prev = head;        //头节点赋值给新节点
                head.next.prev = addNode;   //赋值新节点
                head.next = addNode;        //修改头节点的值
            }
            /// <summary>
            /// 出栈
            /// </summary>
            public string[] Pop()
            {
                // Pop expects at least one pushed entry; the array it returns is new, so changing
                // it leaves the stored node untouched.
                size--;
                node tmpNode = head.next;
                tmpNode.next.prev = head;//改变头节点的值
                head.next = tmpNode.next;
                return new string[] { tmpNode.item[0], tmpNode.item[1], tmpNode.item[2] };
            }
        }
    }
