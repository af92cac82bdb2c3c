/*
 * Holds four independent on/off flags, named edit, checkin, cancel check-in and add, each with a
 * setter and an is-getter. Nothing here links one flag to another or acts on them, so what a flag
 * means depends entirely on the code that reads it.
 */
using System;

namespace NORMETORPowerPointAddIn
{
    /**
     * CommandBarOption
     */
    public class CommandBarOption
    {
        /// <summary>
        /// All four flags start false, so a freshly constructed option reports every action off
        /// until a setter turns it on.
        /// </summary>
        private bool edit = false;
        private bool checkin = false;
        private bool cancelCheckin = false;
        private bool add = false;

        public CommandBarOption()
        {
        }



        /**
         * setEdit
         */
        public void setEdit(Boolean edit)
        {
            this.edit = edit;
        }

        /**
         * setCheckin
         */
        public void setCheckin(Boolean checkin)
        {
            this.checkin = checkin;
        }

        /**
         * setCancelCheckin
         */
        public void setCancelCheckin(Boolean cancelCheckin)
        {
            this.cancelCheckin = cancelCheckin;
        }

        /**
         * setAdd
         */
        public void setAdd(Boolean add)
        {
            this.add = add;
        }

        /**
         * isEdit
         * @return
         */
        public Boolean isEdit()
        {
            return edit;
        }

        /**
         * isCheckin
         * @return
         */
        public Boolean isCheckin()
        {
            return checkin;
        }

        /**
         * isCancelCheckin
         * @return
         */
        public Boolean isCancelCheckin()
        {
            return cancelCheckin;
        }

        /**
         * isAdd
         * @return
         */
        public Boolean isAdd()
        {
            return add;
        }
    }
}
