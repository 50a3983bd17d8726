/*
 * Smart indentation that adds one level after lines ending in a colon.
 */
using System;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Text;

namespace CyraTec.PyDesk.UI.Editor
{
    class PythonIndentation : IIndentProvider
    {
        #region IIndentProvider Members

        public int GetIndentAmount(TextSnapshotOffset snapshotOffset, int defaultAmount)
        {
            // This is an exact suffix check: "if x:" with a default of 4 gives 8, but trailing
            // spaces or a comment after the colon add nothing.
            if (snapshotOffset.Line.Text.EndsWith(":"))
            {
                defaultAmount += 4;
            }
            return defaultAmount;
        }

        public IndentMode Mode { get { return IndentMode.Smart; } }

        #endregion
    }
}
