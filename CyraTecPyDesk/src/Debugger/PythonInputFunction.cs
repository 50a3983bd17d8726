/*
 * Declares an empty class whose constructor does nothing.
 */
using System.Windows;

namespace CyraTec.PyDesk.Debugger
{
    class PythonInputFunction
    {
        public PythonInputFunction()
        {
        }
    }
}
