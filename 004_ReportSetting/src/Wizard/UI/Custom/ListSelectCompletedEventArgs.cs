/*
 * Carries the selected report database instances, as BomInstanceDATA entries, to handlers when a
 * list selection completes.
 */
using System;
using System.Collections.Generic;
using ReportETLConfigure.DB;

namespace Wizard.UI.Custom
{
    class ListSelectCompletedEventArgs : EventArgs
    {
        public List<BomInstanceDATA> InstanceInfoList { get; private set; }

        public ListSelectCompletedEventArgs(List<BomInstanceDATA> instanceInfoList)
        {
            InstanceInfoList = instanceInfoList;
        }
    }
}
