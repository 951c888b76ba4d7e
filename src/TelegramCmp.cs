/*
 * 信息比较器 
 **/
using System.Collections;
using System.Collections.Generic;

public class TelegramCmp : IComparer<Telegram>
{
    /// <summary>
    /// Reverse order by dispatchTime: an earlier time compares greater, e.g. 1.0 against 2.0
    /// returns 1, and equal times return 0.
    /// </summary>
    public int Compare(Telegram a, Telegram b)
    {
        if (a.dispatchTime < b.dispatchTime)
        {
            return 1;
        }
        else if (a.dispatchTime > b.dispatchTime)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}
