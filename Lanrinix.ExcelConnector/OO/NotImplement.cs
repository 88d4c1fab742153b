/*
 * Creating an instance reports the given method name through Application.NotImplement; the object
 * keeps no state.
 */
using Lanrinix.DynamicLinker;
using Lanrinix.ExcelConnector;


namespace Lanrinix.ExcelConnector.OO
{
    class NotImplement
    {
        public NotImplement(string method)
        {
            Application.NotImplement(method);
        }
    }
}
