/*
 * OpenOffice counterpart of the characters wrapper; Font is not supported, so it reports through
 * Application.NotImplement and returns a Font built over null.
 */
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector.OO
{
    class Characters : AbstractObjectClass, Interfaces.ICharacters
    {

        public Characters(object obj) : base(obj)
        {
        }

        public Interfaces.IFont Font
        {
            get
            {
                Application.NotImplement("Font");
                return new Font(null);
            }
        }
    }
}
