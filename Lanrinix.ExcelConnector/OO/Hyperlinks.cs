/*
 * OpenOffice hyperlink collection wrapper whose Add only reports through NotImplement and ignores
 * its anchor, address and subAddress.
 */
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector.OO
{
    class Hyperlinks : AbstractObjectClass, Interfaces.IHyperlinks
    {

        public Hyperlinks(object obj) : base(obj)
        {
        }

        public void Add(Interfaces.IRange anchor, string address, string subAddress)
        {
            Application.NotImplement("Add");
        }

    }
}
