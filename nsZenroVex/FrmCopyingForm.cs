/*
 * Declares the abstract base for a Windows Forms copy window; each subclass must implement showing
 * labels, showing progress as a current value against a maximum, and adding status text,
 * optionally in a color.
 */
using System.Drawing;

namespace nsZenroVex
{
    public abstract class FrmCopyingForm : System.Windows.Forms.Form
    {
        //------ 抽象メソッド ------

        public abstract void DispLabel(int iIndex, string szLabel);

        public abstract void DispLabel(string szLabel);

        public abstract void SetCopyingProgress(long lCurValue, long lMaxValue);

        public abstract void AddStatus(string szStatus);

        public abstract void AddStatus(string szStatus, Color colColor);
    }
}
