/*
 * Provides WinForms helpers in three groups. The static setters change one property of a control
 * from any thread: when the control's InvokeRequired is true, they call themselves again through
 * the parent's Invoke, and on the UI thread they assign the value directly. Each setter has a
 * private delegate with its exact signature, which is what lets it be passed to Invoke. The static
 * Wait and WaitSecond block the caller on a fresh CWaitTimer and return an error string, which is
 * empty on success. The instance members hold an error message and test a bit against a mask table
 * from LIBConst.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using nsSELTALIAConst;

namespace nsWelneTix
{
    /// <summary>
    /// Mixes instance state (the error message and CheckBit32) with static helpers, so the
    /// cross-thread setters and waits can be called without creating an LIBStd.
    /// </summary>
    public class LIBStd
    {
        /// <summary>
        /// Static, so every LIBStd instance shares this one LIBConst. In this class it is read only
        /// by CheckBit32, for its UIBit32 mask table.
        /// </summary>
        private static LIBConst m_cConst = new LIBConst();

        /// <summary>
        /// Starts empty and is written only through SetError, so an empty string is the no-error
        /// state that ClearError restores.
        /// </summary>
        private string m_szErrorMessage = "";

        /// <summary>
        /// Read-only to callers, so the message can change only through SetError or ClearError.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return m_szErrorMessage;
            }
        }

        /// <summary>
        /// Each delegate matches exactly one public static method below. The TextBox and
        /// RichTextBox overloads need separate delegate types because the delegate's parameter
        /// types decide which overload the method group binds to.
        /// </summary>
        private delegate void AppendTextCallback(Control cParent, TextBox cControl, string szString);
        private delegate void AppendTextRichTextBoxCallback(Control cParent, RichTextBox cControl, string szString);
        private delegate void ChangeBackColorCallback(Control cParent, Control cControl, Color cColor);
        private delegate void ChangeEnabledCallback(Control cParent, Control cControl, bool blEnabled);
        private delegate void ChangeForeColorCallback(Control cParent, Control cControl, Color cColor);
        private delegate void ChangePictureBoxImageCallback(Control cParent, PictureBox cControl, Image imageImage);
        private delegate void ChangeTextCallback(Control cParent, Control cControl, string szString);
        private delegate void ChangeVisibleCallback(Control cParent, Control cControl, bool blVisible);
        private delegate void ClearTextRichTextBoxCallback(Control cParent, RichTextBox cControl);
        private delegate void ClearTextTextBoxCallback(Control cParent, TextBox cControl);
        private delegate void SelectionLengthRichTextBoxCallback(Control cParent, RichTextBox cControl, int iValue);
        private delegate void SelectionLengthTextBoxCallback(Control cParent, TextBox cControl, int iValue);
        private delegate void SelectionStartRichTextBoxCallback(Control cParent, RichTextBox cControl, int iValue);
        private delegate void SelectionStartTextBoxCallback(Control cParent, TextBox cControl, int iValue);




        /// <summary>
        /// CONSTRUCTER
        /// </summary>
        public LIBStd()
        {
        }

        /// <summary>
        /// ClearError
        /// </summary>
        public void ClearError()
        {
            // Routes through SetError so that all writes to the message go through one place.
            SetError("");
        }

        /// <summary>
        /// SetErrorMessage
        /// </summary>
        /// <param name="szErrorMessage"></param>
        private void SetError(string szErrorMessage)
        {
            m_szErrorMessage = szErrorMessage;
        }


        /// <summary>
        /// EVT: TextBox: TextEnter support
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TextEnter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }


        #region クロススレッドでのメソッドの呼出対応        
        ///////////////////////////////
        // クロススレッドでのメソッドの呼出
        ///////////////////////////////
        public static void ChangeEnabled(Control cParent, Control cControl, bool blEnabled)
        {
            // The catch only rethrows with the original stack, so any exception from Invoke or
            // from the property setter reaches the caller.
            try
            {
                // InvokeRequired is true when the calling thread did not create the control's
                // handle. A null control skips to the else branch, where the null check makes the
                // whole call a no-op.
                if (cControl != null && cControl.InvokeRequired)
                {
                    // Binds the delegate to this same method. When Invoke runs it on the UI
                    // thread, InvokeRequired is false, so the re-entered call takes the else
                    // branch and the recursion stops after one level.
                    ChangeEnabledCallback d = new ChangeEnabledCallback(ChangeEnabled);
                    // With a null or disposed parent there is no thread to marshal to, so the
                    // update is dropped without an error.
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        // Invoke runs the delegate on the thread that owns cParent's handle and
                        // blocks until it finishes. The re-entered call reaches the else branch
                        // only if cControl belongs to that same thread.
                        cParent.Invoke(d, new object[] { cParent, cControl, blEnabled });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.Enabled = blEnabled;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same marshal-then-assign pattern as ChangeEnabled, applied to the Text property
        /// of any control.
        /// </summary>
        public static void ChangeText(Control cParent, Control cControl, string szString)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    ChangeTextCallback d = new ChangeTextCallback(ChangeText);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, szString });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.Text = szString;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same pattern for BackColor. The Color value is boxed into the Invoke argument
        /// array and unboxed in the re-entered call.
        /// </summary>
        public static void ChangeBackColor(Control cParent, Control cControl, Color cColor)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    ChangeBackColorCallback d = new ChangeBackColorCallback(ChangeBackColor);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, cColor });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.BackColor = cColor;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same pattern for ForeColor, with the same parent checks, so a null or disposed
        /// parent also drops the change.
        /// </summary>
        public static void ChangeForeColor(Control cParent, Control cControl, Color cColor)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    ChangeForeColorCallback d = new ChangeForeColorCallback(ChangeForeColor);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, cColor });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.ForeColor = cColor;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same pattern for Visible. Hiding a control this way also hides its child
        /// controls on screen.
        /// </summary>
        public static void ChangeVisible(Control cParent, Control cControl, bool blVisible)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    ChangeVisibleCallback d = new ChangeVisibleCallback(ChangeVisible);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, blVisible });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.Visible = blVisible;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Takes a PictureBox rather than a Control because Image is declared there. Passing null
        /// as imageImage clears the displayed picture.
        /// </summary>
        public static void ChangePictureBoxImage(Control cParent, PictureBox cControl, Image imageImage)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    ChangePictureBoxImageCallback d = new ChangePictureBoxImageCallback(ChangePictureBoxImage);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, imageImage });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.Image = imageImage;
                    }
                }
            }
            catch
            {
                throw;
            }
        }


        ////////////////////////
        // テクストボックスの追加
        ////////////////////////
        public static void AppendText(Control cParent, TextBox cControl, string szString)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    // The delegate's second parameter is TextBox, so this binds to the TextBox
                    // overload of AppendText and not the RichTextBox one.
                    AppendTextCallback d = new AppendTextCallback(AppendText);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, szString });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.AppendText(szString);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// The RichTextBox overload keeps the pattern; the overload is chosen at compile time by
        /// the static type of cControl.
        /// </summary>
        public static void AppendText(Control cParent, RichTextBox cControl, string szString)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    // The RichTextBox parameter in this delegate type makes the method group
                    // resolve back to this overload.
                    AppendTextRichTextBoxCallback d = new AppendTextRichTextBoxCallback(AppendText);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, szString });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.AppendText(szString);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /////////////////////
        // テクストボックスの消去
        /////////////////////
        public static void ClearText(Control cParent, TextBox cControl)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    // Binds to the TextBox overload of ClearText through the delegate's TextBox
                    // parameter.
                    ClearTextTextBoxCallback d = new ClearTextTextBoxCallback(ClearText);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.Clear();
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// The RichTextBox twin of ClearText, with its own delegate so that Invoke re-enters this
        /// overload.
        /// </summary>
        public static void ClearText(Control cParent, RichTextBox cControl)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    ClearTextRichTextBoxCallback d = new ClearTextRichTextBoxCallback(ClearText);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.Clear();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        //////////////////////
        // テクストボックスの開始位置
        //////////////////////
        public static void SelectionStart(Control cParent, TextBox cControl, int iValue)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    // Resolves to the TextBox overload because of the TextBox parameter in the
                    // delegate.
                    SelectionStartTextBoxCallback d = new SelectionStartTextBoxCallback(SelectionStart);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, iValue });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.SelectionStart = iValue;
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// The RichTextBox version of SelectionStart, with the same range rule for iValue.
        /// </summary>
        public static void SelectionStart(Control cParent, RichTextBox cControl, int iValue)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    SelectionStartRichTextBoxCallback d = new SelectionStartRichTextBoxCallback(SelectionStart);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, iValue });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.SelectionStart = iValue;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        ////////////////////////
        // テクストボックスの長さ
        ////////////////////////
        public static void SelectionLength(Control cParent, TextBox cControl, int iValue)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    // The TextBox-typed delegate makes this resolve to the TextBox overload of
                    // SelectionLength.
                    SelectionLengthTextBoxCallback d = new SelectionLengthTextBoxCallback(SelectionLength);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, iValue });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.SelectionLength = iValue;
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// The RichTextBox version of SelectionLength. It depends on SelectionStart being set first
        /// in the same way.
        /// </summary>
        public static void SelectionLength(Control cParent, RichTextBox cControl, int iValue)
        {
            try
            {
                if (cControl != null && cControl.InvokeRequired)
                {
                    SelectionLengthRichTextBoxCallback d = new SelectionLengthRichTextBoxCallback(SelectionLength);
                    if (cParent != null && !cParent.IsDisposed)
                    {
                        cParent.Invoke(d, new object[] { cParent, cControl, iValue });
                    }
                }
                else
                {
                    if (cControl != null)
                    {
                        cControl.SelectionLength = iValue;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        ////////////////////////////
        // グループボックスのON/OFF
        ////////////////////////////
        public static void ChangeEnabledValueGroup(GroupBox gbGroup, Boolean blEnabled)
        {
            if (gbGroup != null)
            {
                foreach (Control cControl in gbGroup.Controls)
                {
                    // Skips any null entry while walking the collection; a null group box makes
                    // the whole method a no-op.
                    if (cControl != null)
                    {
                        cControl.Enabled = blEnabled;
                    }
                }
            }
        }
        #endregion







        /// <summary>
        /// Blocks the calling thread for iWaitTimeMS milliseconds. A new CWaitTimer is created on
        /// each call, so concurrent callers do not share timer IDs.
        /// </summary>
        public static string Wait(int iWaitTimeMS)
        {
            // An empty string means success. Every failure path replaces it with a message that
            // starts with "WaitTimer:".
            string szErrorMessage = "";

            int iTimerID;
            CWaitTimer cWaitTimer = new CWaitTimer();
            try
            {
                iTimerID = cWaitTimer.AddTimer();
                // AddTimer signals failure with a negative ID. In that case no wait happens, and
                // the timer's own ErrorMessage is returned.
                if (iTimerID >= 0)
                {
                    // A false return from Wait gives an error result. After a successful wait,
                    // DelTimer removes the timer before the empty string is returned.
                    if (cWaitTimer.Wait(iTimerID, iWaitTimeMS) == false) szErrorMessage = "WaitTimer:" + cWaitTimer.ErrorMessage;
                    else cWaitTimer.DelTimer(iTimerID);
                }
                else
                {
                    szErrorMessage = "WaitTimer:" + cWaitTimer.ErrorMessage;
                }
            }
            catch (Exception e)
            {
                // Unlike the control helpers, exceptions thrown here are turned into the returned
                // string rather than propagated to the caller.
                szErrorMessage = "WaitTimer:" + e.Message;
            }
            return szErrorMessage;
        }

        /// <summary>
        /// The same flow as Wait, except that the duration is given in seconds and converted to
        /// milliseconds after the timer is added.
        /// </summary>
        public static string WaitSecond(int iWaitTimeSec)
        {
            string szErrorMessage = "";

            int iTimerID;
            CWaitTimer cWaitTimer = new CWaitTimer();
            try
            {
                iTimerID = cWaitTimer.AddTimer();
                if (iTimerID >= 0)
                {
                    // For example, iWaitTimeSec 3 gives 3000 ms. The multiply is done in int, so
                    // values above 2147483 seconds exceed the int range.
                    int iWaitTimeMs = iWaitTimeSec * 1000;
                    if (cWaitTimer.Wait(iTimerID, iWaitTimeMs) == false) szErrorMessage = "WaitTimer:" + cWaitTimer.ErrorMessage;
                    else cWaitTimer.DelTimer(iTimerID);
                }
                else
                {
                    szErrorMessage = "WaitTimer:" + cWaitTimer.ErrorMessage;
                }
            }
            catch (Exception e)
            {
                szErrorMessage = "WaitTimer:" + e.Message;
            }
            return szErrorMessage;
        }


        //-----------------------------------------------------------------
        // ビット判定処理 の取得
        //-----------------------------------------------------------------
        public Boolean CheckBit32(UInt32 uiSrc, int iIndex)
        {
            bool blOn;
            // The AND keeps only the bits that are set in both values. For example, if uiSrc is 0
            // the result is 0 and the method returns false for every iIndex.
            if ((uiSrc & m_cConst.UIBit32[iIndex]) > 0) blOn = true;
            else blOn = false;
        
            return blOn;
        }

    }
}
