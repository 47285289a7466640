/*
 * Matches an output-mode name against PDF, EXCELX and MHTML, ignoring case. For example, "Pdf"
 * gives PDF and true.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public static class Extensions
    {
        public static bool TryParse(this string strmode, out Property.OUTPUTMODE omode)
        {
            var ret = false;
            // INVALID is not a target, so "invalid" and any other unmatched text leave omode
            // INVALID and return false.
            List<Property.OUTPUTMODE> targets = new List<Property.OUTPUTMODE>();
            targets.Add(Property.OUTPUTMODE.PDF);
            targets.Add(Property.OUTPUTMODE.EXCELX);
            targets.Add(Property.OUTPUTMODE.MHTML);

            var com = strmode.ToLower();
            omode = Property.OUTPUTMODE.INVALID;
            foreach (var target in targets)
            {
                var strout = target.ToString().ToLower();
                if (strout.Equals(com))
                {
                    omode = target;
                    ret = true;
                }
            }

            return ret;
        }
    }
}
