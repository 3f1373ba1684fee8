using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// Sorts mail newest first. arrivedAt must match "MM/dd/yyyy HH:mm" exactly, or ParseExact throws
/// inside the sort. Dates are read in the invariant culture, as they are written.
/// </summary>
public class MailComparer : IComparer<MailEntity>
{
    public int Compare(MailEntity x, MailEntity y)
    {
        DateTime xTime = DateTime.ParseExact(x.arrivedAt, "MM/dd/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        DateTime yTime = DateTime.ParseExact(y.arrivedAt, "MM/dd/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
        // Compare the times
        int result = DateTime.Compare(xTime, yTime);

        // Later mails come first
        if (result > 0)
        {
            return -1;
        }
        else if (result == 0)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}
