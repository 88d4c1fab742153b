/*
 * OpenOffice text frame wrapper; AutoSize only reports through Application.NotImplement and drops
 * the value.
 */
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector.OO
{
    class TextFrame : AbstractObjectClass, Interfaces.ITextFrame
    {

        public TextFrame(object obj) : base(obj)
        {
        }

        public bool AutoSize
        {
            set
            {
                Application.NotImplement("AutoSize");
            }
        }

    }
}
