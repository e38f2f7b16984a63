/*
 * Groups function calls that arrive close together and decides, for each call, whether to read
 * base or extended data. It also pulls the code and end date out of function arguments. Each call
 * adds its code and date to a shared static queue and waits until the queue stops growing. It then
 * compares how many queued entries share its code against how many share its date. The last caller
 * of a batch empties the queue.
 */
using System;
using System.Collections;
using Brivovo.Renmevio.Office.Core.Utils;

namespace Brivovo.Renmevio.Excel.BLL.Functions
{
    public class FunctionQueue
    {
        /// <summary>
        /// Guards the adds and the count-and-clear step. _Queue and QCount are shared by every
        /// caller in the process.
        /// </summary>
        private static readonly object obj = new object();
        private static ArrayList _Queue; 
        private static int QCount = 0;
        /// <summary>
        /// Returns Extend when more queued calls share this code than share this date, otherwise
        /// Base.
        /// </summary>
        public static DataSourceType ParseUserBehavior(string functionName, Object gacode, Object date) 
        { 
            if (gacode != null && date != null) 
            {
                lock (obj)
                {
                    if (_Queue == null)
                        _Queue = new ArrayList();
                    _Queue.Add(new string[] {gacode.ToString(), date.ToString()});              
                }

                // The size just after this caller's add; it is the baseline for the wait below.
                int orgCount = _Queue.Count;
                

                // Waits in 200 ms steps, at most 10 of them (about 2 s). It stops at the first
                // step in which no other caller added an entry, so calls made close together land
                // in one batch.
                for (int i=0;i<10;i++)
                {                  
                    System.Threading.Thread.Sleep(200);
                    if (_Queue.Count == orgCount)
                        break;
                    orgCount = _Queue.Count;
                }

                   
                lock (obj)
                {
              
                    int qcount = _Queue.Count;
                    int gaCodecount = 0;
                    int datecount = 0;
                    foreach (Object o in _Queue) 
                    { 
                            string _gaCode = ((string[])o)[0];
                            string _date = ((string[])o)[1];
                        if (String.Compare(_gaCode, gacode.ToString(), true) == 0)
                            gaCodecount++;
                        if (String.Compare(_date, date.ToString(), true) == 0)
                            datecount++;
                    }
 
                    // Each caller counts itself. Once as many callers have finished as the batch
                    // holds, that caller clears the queue and resets the counter. With three
                    // queued calls, the third to finish sees 3 >= 3 and clears.
                    QCount++;

                    if (QCount >= qcount)
                    {
                        _Queue.Clear();
                        QCount = 0;
                    }                   
                    // The caller's own entry matches both, so each count is at least 1. Three
                    // calls with one code and three dates give 3 > 1, which is Extend. A lone call
                    // gives 1 vs 1, which is Base.
                    if(gaCodecount>datecount)
                        return DataSourceType.Extend;
                }
            }

            // Also reached at once when gacode or date is null, without touching the queue.
            return DataSourceType.Base;

        }

        /// <summary>
        /// GTC_QTE, GTC_PRD and GTC_FIN read the end date from argument 2, and GTC_EVA from
        /// argument 3. Any other name fills only the code from argument 0. A null date argument
        /// gives a null EndDate.
        /// </summary>
        public static CommonParameterEntity ParseParameters(string functionName, object[] arguments)
        {
            CommonParameterEntity cpe = new CommonParameterEntity();

            if (String.Compare(functionName, "GTC_QTE", true) == 0 ||
                String.Compare(functionName, "GTC_PRD", true) == 0 ||
                String.Compare(functionName, "GTC_FIN", true) == 0)
            {
                cpe.GACode = arguments[0].ToString();
                cpe.EndDate = arguments[2] == null ? null : arguments[2].ToString();
            }
            else if (String.Compare(functionName, "GTC_EVA", true) == 0)
            {
                cpe.GACode = arguments[0].ToString();
                cpe.EndDate = arguments[3] == null ? null : arguments[3].ToString();
            }
            else
            {
                cpe.GACode = arguments[0].ToString();
            }
            return cpe;
         }

    }
}
