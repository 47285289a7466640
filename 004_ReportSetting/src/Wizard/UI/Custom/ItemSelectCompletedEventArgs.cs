/*
 * Carries the list of selected event log names to handlers when an item selection completes.
 */
using System;
using System.Collections.Generic;

namespace Wizard.UI.Custom
{
    class ItemSelectCompletedEventArgs : EventArgs
    {
        public List<string> EventLogNameList { get; private set; }

        public ItemSelectCompletedEventArgs(List<string> eventLogNameList)
        {
            EventLogNameList = eventLogNameList;
        }
    }
}
