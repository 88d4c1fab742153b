/*
 * OpenOffice page setup wrapper with no working member: each accessor reports its own name through
 * Application.NotImplement.
 */
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector.OO
{
    class PageSetup : AbstractObjectClass, Interfaces.IPageSetup
    {

        public PageSetup(object obj) : base(obj)
        {
        }

        public double LeftMargin
        {
            get
            {
                Application.NotImplement("LeftMargin");
                // -1 is the placeholder returned; the setters drop the values they are given.
                return -1;
            }
            set
            {
                Application.NotImplement("LeftMargin");
            }
        }

        public string PrintTitleRows
        {
            set
            {
                Application.NotImplement("PrintTitleRows");
            }
        }

        public Consts.PageOrientation Orientation
        {
            set
            {
                Application.NotImplement("Orientation");
            }
        }
    }
}
