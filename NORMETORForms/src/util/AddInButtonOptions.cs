using System;

namespace com.quasato.util
{
    /// <summary>
    /// Which of Add, Edit, Check in and Cancel checkout an Office add-in offers for the file
    /// active in its host. All start off until set. Each add-in derives its CommandBarOption
    /// from it.
    /// </summary>
    public abstract class AddInButtonOptions
    {
        private bool add = false;
        private bool edit = false;
        private bool checkin = false;
        private bool cancelCheckin = false;

        public void setAdd(Boolean add)
        {
            this.add = add;
        }

        public void setEdit(Boolean edit)
        {
            this.edit = edit;
        }

        public void setCheckin(Boolean checkin)
        {
            this.checkin = checkin;
        }

        public void setCancelCheckin(Boolean cancelCheckin)
        {
            this.cancelCheckin = cancelCheckin;
        }

        public Boolean isAdd()
        {
            return add;
        }

        public Boolean isEdit()
        {
            return edit;
        }

        public Boolean isCheckin()
        {
            return checkin;
        }

        public Boolean isCancelCheckin()
        {
            return cancelCheckin;
        }
    }
}
