using System;
using com.quasato.util;

namespace CyvaLia
{
    /// <summary>
    /// The buttons the active document allows (see AddInButtonOptions), and Compare, which Word
    /// alone offers.
    /// </summary>
    public class CommandBarOption : AddInButtonOptions
    {
        private bool compare = false;

        public void setCompare(Boolean compare)
        {
            this.compare = compare;
        }

        public Boolean isCompare()
        {
            return compare;
        }
    }
}
