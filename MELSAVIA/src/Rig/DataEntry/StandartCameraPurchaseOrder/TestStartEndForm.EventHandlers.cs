/*
 * Handles the input events of a dialog that holds a start and an end text box for each physical
 * position, and turns the typed values into the form's start and end state arrays. A box is
 * identified either by a fixed zero-based index in its own handler or by a PhysPos search of
 * startTextBoxes/endTextBoxes in the shared X handlers. That index, with Tst.Start or Tst.End, is
 * passed to LoadImage or UpdateExclamation. ENTER cycles focus through enabledTextBoxes, '+' acts
 * as the OK button, and okButton_Click maps each physical index through phys2wm before writing
 * WMStartState, WMStartStateStr and WMEndState. A close request from
 * Bridge.CloseModelessFormHandler is moved to the UI thread and closes the form with
 * DialogResult.Cancel, and FormClosed drops that subscription again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Common;
using GemCard;
using Config;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder
{
	/// <summary>Dialog for acquiring start and end state for "all units in an 
	///	array operation" (STAI or PPS).</summary>
	public partial class TestStartEndForm : Form, MELSAVIA.Rig.GenericDevices.IHasCompleted
	{
		/// <summary>If the OK button is clicked, then every non-null text box
		/// value is copied into wmStartState[] or wmEndState[] or both.  See
		/// TestStartForm</summary>
		private void okButton_Click(object sender, EventArgs eArgs)
		{
			// Any exception in the loop, such as an index past the end of phys2wm or of a state
			// array, is caught below, so the dialog stays open and completed stays false. Values
			// written for earlier positions before the exception stay written.
			try 
			{
				log.DebugFormat("okButton_Click - TextBoxesCount: [{0}], phys2wm:[{1}]",
					TextBoxesCount, 
					phys2wm.ToArray().ToString());

				// Walk the physical positions. phys2wm maps each one to a 1-based WM position, so
				// physical box 3 mapped to 5 writes slot 4 of the state arrays.
				for (int physCtrl = 0; physCtrl < TextBoxesCount; physCtrl++)
				{
					// Indexing phys2wm with physCtrl needs at least TextBoxesCount entries; a
					// shorter mapping throws and ends in the catch below.
					int wmPos = phys2wm[physCtrl];
					if (wmPos <= 0)
						continue;		// no WM connected

					// value is shared by both parses. Each TryParseUDouble call overwrites it, and
					// it is only read after a parse succeeds.
					double value = 0.0;
					// A start value is stored only when the box is enabled, its text differs from
					// the string last stored for that WM, and it parses. Unchanged text leaves
					// WMStartState as it is, and text that fails to parse is skipped without a
					// message, keeping the old value.
					if (startTextBoxes[physCtrl].Enabled
						&& startTextBoxes[physCtrl].Text != WMStartStateStr[wmPos-1]
						&& Utils.TryParseUDouble(startTextBoxes[physCtrl].Text, out value))
					{
						// The typed number is converted from Unit.UINT_per_Ffd before it is
						// stored. The text itself goes verbatim into WMStartStateStr, so the next
						// OK click can see that the entry is unchanged.
						WMStartState[wmPos-1]    = Units.ConvertFrom(Unit.UINT_per_Ffd, value);
						WMStartStateStr[wmPos-1] = startTextBoxes[physCtrl].Text;
						log.DebugFormat("startTextBoxes[{0}]= {1} - wmPos= {2} - WMStartState[{3}]= {4} ", 
							physCtrl,
							startTextBoxes[physCtrl].Text,
							wmPos,
							wmPos - 1,
							WMStartState[wmPos - 1]);						
					}

					// End values have no unchanged-text check and no stored string: every enabled
					// end box that parses overwrites WMEndState on each OK click.
					if (endTextBoxes[physCtrl].Enabled
						&& Utils.TryParseUDouble(endTextBoxes[physCtrl].Text, out value))
					{
						// Same unit conversion as the start value; without it WMEndState would
						// hold the number exactly as typed.
						WMEndState[wmPos-1]     = Units.ConvertFrom(Unit.UINT_per_Ffd, value);
						log.DebugFormat("endTextBoxes[{0}]= {1} - wmPos= {2} - WMEndState[{3}]= {4} ", 
							physCtrl,
							endTextBoxes[physCtrl].Text,
							wmPos,
							wmPos - 1,
							WMEndState[wmPos - 1]);						
					}
				}
			}
			catch (Exception eStarStop)
			{
				// On failure the message is only logged, and the method returns before completed
				// is set, so the dialog counts as not completed and stays open.
				log.ErrorFormat("Exception: {0}", eStarStop.Message);
				return;
			}
			
			// completed is set before Close, so it is already true while the closing events run.
			// Close also raises FormClosed, which removes the bridge subscription.
			completed = true;
			Close();
		}

		// Start More / Start Less buttons eliminated
		private void previousButton_Click(object sender, EventArgs e)
		{
			// deprecated
		} // previousButton_Click()

		private void nextButton_Click(object sender, EventArgs e)
		{
			// deprecated
		} // nextButton_Click()

		#region Validation Methods and Helper Methods ----------------------------------

		/// <summary>Handles a close form event.</summary>
		public void StartForceCloseHandler()
		{
			// The form holds at most one subscription, and it is removed when the form closes.
			Bridge.CloseModelessFormHandler -= ForceCloseRequested;
			// Removing before adding keeps repeated calls from attaching ForceCloseRequested
			// twice, because removing a handler that was never attached does nothing.
			Bridge.CloseModelessFormHandler += ForceCloseRequested;
			this.FormClosed -= ForceCloseUnsubscribe;
			// FormClosed gets the same remove-then-add guard, so ForceCloseUnsubscribe runs once
			// per close and the bridge event stops referring to this form.
			this.FormClosed += ForceCloseUnsubscribe;
		}

		/// <summary>
		/// Receives the bridge's close request. Whichever thread raises it, OnForceClose ends up
		/// running on the thread that owns the form.
		/// </summary>
		private void ForceCloseRequested(object sender, EventArgs args)
		{
			// WinForms controls may only be changed from the thread that created them. Invoke runs
			// OnForceClose synchronously on that thread, and the return keeps it from running a
			// second time on the calling thread.
			if (this.InvokeRequired)
			{
				Invoke(new EventHandler<EventArgs>(this.OnForceClose), new object[] { sender, args });
				return;
			}
			OnForceClose(sender, args);
		}

		/// <summary>
		/// Runs whenever the form has closed, whether through OK, a forced close or the window's
		/// own close, so later bridge events no longer reach this closed form.
		/// </summary>
		private void ForceCloseUnsubscribe(object sender, FormClosedEventArgs e)
		{
			Bridge.CloseModelessFormHandler -= ForceCloseRequested;
		}

		private void OnForceClose(object sender, EventArgs args)
		{
			// Cancel is set and completed is left unchanged, so a forced close looks like an
			// abandoned dialog to the caller; no typed values are copied into the state arrays.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Shared TextChanged handler for start boxes. It finds the sender's zero-based position in
		/// startTextBoxes and passes it on, and it ignores senders that are not TextBoxes or are
		/// not in the array.
		/// </summary>
		private void startTextBoxX_TextChanged    (object sender, EventArgs e) {TextBox txt = sender as TextBox;
			if (txt != null)
			{
				int physCtrl = PhysPos(txt, startTextBoxes);
				if (physCtrl < 0)
					return;
				UpdateExclamation(physCtrl);
			}
		}

		/// <summary>
		/// Per-box handlers fix the index at one below the number in the name, so startTextBox1
		/// maps to position 0 and startTextBox24 to 23.
		/// </summary>
		private void startTextBox1_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(0); }
		private void startTextBox2_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(1); }
		private void startTextBox3_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(2); }
		private void startTextBox4_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(3); }
		private void startTextBox5_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(4); }
		private void startTextBox6_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(5); }
		private void startTextBox7_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(6); }
		private void startTextBox8_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(7); }
		private void startTextBox9_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(8); }
		private void startTextBox10_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(9); }
		private void startTextBox11_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(10); }
		private void startTextBox12_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(11); }
		private void startTextBox13_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(12); }
		private void startTextBox14_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(13); }
		private void startTextBox15_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(14); }
		private void startTextBox16_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(15); }
		private void startTextBox17_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(16); }
		private void startTextBox18_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(17); }
		private void startTextBox19_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(18); }
		private void startTextBox20_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(19); }
		private void startTextBox21_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(20); }
		private void startTextBox22_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(21); }
		private void startTextBox23_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(22); }
		private void startTextBox24_TextChanged(object sender, EventArgs e)			{ UpdateExclamation(23); }

		/// <summary>
		/// Same lookup as the start handler but against endTextBoxes, so end box N and start box N
		/// both yield index N-1.
		/// </summary>
		private void endTextBoxX_TextChanged      (object sender, EventArgs e) { TextBox txt = sender as TextBox;
			if (txt != null)
			{
				int physCtrl = PhysPos(txt, endTextBoxes);
				if (physCtrl < 0)
					return;
				UpdateExclamation(physCtrl);
			}
		}

		/// <summary>
		/// Fixed-index end handlers, numbered the same way as the start handlers above.
		/// </summary>
		private void endTextBox1_TextChanged(object sender, EventArgs e)			{UpdateExclamation(0);}
		private void endTextBox2_TextChanged(object sender, EventArgs e)			{UpdateExclamation(1);}
		private void endTextBox3_TextChanged(object sender, EventArgs e)			{UpdateExclamation(2);}
		private void endTextBox4_TextChanged(object sender, EventArgs e)			{UpdateExclamation(3);}
		private void endTextBox5_TextChanged(object sender, EventArgs e)			{UpdateExclamation(4);}
		private void endTextBox6_TextChanged(object sender, EventArgs e)			{UpdateExclamation(5);}
		private void endTextBox7_TextChanged(object sender, EventArgs e)			{UpdateExclamation(6);}
		private void endTextBox8_TextChanged(object sender, EventArgs e)			{UpdateExclamation(7);}
		private void endTextBox9_TextChanged(object sender, EventArgs e)			{UpdateExclamation(8);}
		private void endTextBox10_TextChanged(object sender, EventArgs e)			{UpdateExclamation(9);}
		private void endTextBox11_TextChanged(object sender, EventArgs e)			{UpdateExclamation(10);}
		private void endTextBox12_TextChanged(object sender, EventArgs e)			{UpdateExclamation(11);}
		private void endTextBox13_TextChanged(object sender, EventArgs e)			{UpdateExclamation(12);}
		private void endTextBox14_TextChanged(object sender, EventArgs e)			{UpdateExclamation(13);}
		private void endTextBox15_TextChanged(object sender, EventArgs e)			{UpdateExclamation(14);}
		private void endTextBox16_TextChanged(object sender, EventArgs e)			{UpdateExclamation(15);}
		private void endTextBox17_TextChanged(object sender, EventArgs e)			{UpdateExclamation(16);}
		private void endTextBox18_TextChanged(object sender, EventArgs e)			{UpdateExclamation(17);}
		private void endTextBox19_TextChanged(object sender, EventArgs e)			{UpdateExclamation(18);}
		private void endTextBox20_TextChanged(object sender, EventArgs e)			{UpdateExclamation(19);}
		private void endTextBox21_TextChanged(object sender, EventArgs e)			{UpdateExclamation(20);}
		private void endTextBox22_TextChanged(object sender, EventArgs e)			{UpdateExclamation(21);}
		private void endTextBox23_TextChanged(object sender, EventArgs e)			{UpdateExclamation(22);}
		private void endTextBox24_TextChanged(object sender, EventArgs e)			{UpdateExclamation(23);}

		// ------------------------------------------------------------

		private void UpdateExclamation(int uiCtrlPos)
		{
		}

		/// <summary>
		/// Shared KeyPress handler for start boxes. The sender itself becomes the focus owner, so
		/// no index lookup is needed.
		/// </summary>
		private void startTextBoxX_KeyPress(object sender, KeyPressEventArgs e) {TextBox txt = sender as TextBox;
			if (txt != null)
			{
				ProcKeyPress(sender, e, txt);
			}
		}

		/// <summary>
		/// Per-box handlers pass their own named control as the focus owner; ProcKeyPress compares
		/// that control by reference against enabledTextBoxes.
		/// </summary>
		private void startTextBox1_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox1); }
		private void startTextBox2_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox2); }
		private void startTextBox3_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox3); }
		private void startTextBox4_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox4); }
		private void startTextBox5_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox5); }
		private void startTextBox6_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox6); }
		private void startTextBox7_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox7); }
		private void startTextBox8_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox8); }
		private void startTextBox9_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox9); }
		private void startTextBox10_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox10); }
		private void startTextBox11_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox11); }
		private void startTextBox12_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox12); }
		private void startTextBox13_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox13); }
		private void startTextBox14_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox14); }
		private void startTextBox15_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox15); }
		private void startTextBox16_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox16); }
		private void startTextBox17_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox17); }
		private void startTextBox18_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox18); }
		private void startTextBox19_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox19); }
		private void startTextBox20_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox20); }
		private void startTextBox21_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox21); }
		private void startTextBox22_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox22); }
		private void startTextBox23_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox23); }
		private void startTextBox24_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, startTextBox24); }

		/// <summary>
		/// Shared KeyPress handler for end boxes; it behaves the same as the start version, since
		/// ProcKeyPress works out the side on its own.
		/// </summary>
		private void endTextBoxX_KeyPress(object sender, KeyPressEventArgs e) {TextBox txt = sender as TextBox;
			if (txt != null)
			{
				ProcKeyPress(sender, e, txt);
			}
		}

		/// <summary>
		/// Per-box end handlers, passing the named end control as the focus owner.
		/// </summary>
		private void endTextBox1_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox1); }
		private void endTextBox2_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox2); }
		private void endTextBox3_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox3); }
		private void endTextBox4_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox4); }
		private void endTextBox5_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox5); }
		private void endTextBox6_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox6); }
		private void endTextBox7_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox7); }
		private void endTextBox8_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox8); }
		private void endTextBox9_KeyPress (object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox9); }
		private void endTextBox10_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox10); }
		private void endTextBox11_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox11); }
		private void endTextBox12_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox12); }
		private void endTextBox13_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox13); }
		private void endTextBox14_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox14); }
		private void endTextBox15_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox15); }
		private void endTextBox16_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox16); }
		private void endTextBox17_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox17); }
		private void endTextBox18_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox18); }
		private void endTextBox19_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox19); }
		private void endTextBox20_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox20); }
		private void endTextBox21_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox21); }
		private void endTextBox22_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox22); }
		private void endTextBox23_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox23); }
		private void endTextBox24_KeyPress(object sndr, KeyPressEventArgs e)  { ProcKeyPress(sndr, e, endTextBox24); }

		/// <summary>
		/// Handles two keys. '+' submits through okButton_Click. ENTER moves focus forward through
		/// enabledTextBoxes, wrapping from the last box to the first, and loads the image for the
		/// box that receives focus.
		/// </summary>
		private void ProcKeyPress(object sender, KeyPressEventArgs e, TextBox currentFocusOwner)
		{
			// If the user toggles to Image View and presses "+" to change to Text View, then
			// we consider that an OK button click.  It's tricky to toggle, then press "+" tho.
			if ( e.KeyChar == '+' )
				okButton_Click(sender, e);

			// The '+' branch does not return, but a '+' key cannot also match this test. Character
			// 13 is the carriage return sent by the ENTER key.
			if ( e.KeyChar == 13 ) // ENTER
			{
				// Move focus to next text box (forward only).
				// Tab Index not implemented for text boxes on dialog form.
				if (enabledTextBoxes.Count < 2) // 0 or 1 text boxes
					return;
				// Linear search for the current box. If the box is not in enabledTextBoxes, the
				// loop ends without moving focus.
				for( int i = 0; i < enabledTextBoxes.Count; i++ )
					if (enabledTextBoxes[i] == currentFocusOwner)
					{
						int next = i+1;
						// The modulo wraps the last box round to the first: with 3 enabled boxes
						// and the current one at index 2, next is 3, and 3 % 3 selects index 0.
						TextBox nextTextBox = enabledTextBoxes[next % enabledTextBoxes.Count];
						// If that box has been disabled, exactly one more step is taken. With 4
						// boxes and the current one at index 3, index 0 is skipped and (4+1) % 4
						// gives index 1. The box reached this way is focused even if it is
						// disabled too.
						if (! nextTextBox.Enabled)
							nextTextBox = enabledTextBoxes[(next+1) % enabledTextBoxes.Count];
						nextTextBox.Focus();
						// The newly focused box is looked up first among the start boxes and then
						// among the end boxes, so its array index and side can be passed to
						// LoadImage; the first match returns.
						for (int ctrl=0; ctrl<startTextBoxes.Length; ctrl++)
							if (startTextBoxes[ctrl] == nextTextBox)
							{
								LoadImage(nextTextBox, Tst.Start, ctrl);
								return;
							}
						for (int ctrl=0; ctrl<endTextBoxes.Length; ctrl++)
							if (endTextBoxes[ctrl] == nextTextBox)
							{
								// An end box is reached here only if no start box matched, so a
								// control held in both arrays would always be treated as a start
								// box.
								LoadImage(nextTextBox, Tst.End, ctrl);
								return;
							}
						return; // this should never happen (event occurred on a non-enabled text box)
					}
			}
		}

		#endregion

		#region Tooltip and Image View display ---------------------------

		// gets called when the user tabs out of the text box; implicity active the textbox first
		private void startTextBox1_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.Start,  0);	}
		/// <summary>
		/// Each start AcceptsTabChanged handler passes the sender and a fixed index one below its
		/// number, the same index the MouseDown handler and the shared X handler give for that box.
		/// </summary>
		private void startTextBox2_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.Start,  1); }
		private void startTextBox3_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.Start,  2); }
		private void startTextBox4_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.Start,  3); }
		private void startTextBox5_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.Start,  4); }
		private void startTextBox6_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.Start,  5); }
		private void startTextBox7_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.Start,  6); }
		private void startTextBox8_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.Start,  7); }
		private void startTextBox9_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.Start,  8); }
		private void startTextBox10_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start,  9); }
		private void startTextBox11_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 10); }
		private void startTextBox12_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 11); }
		private void startTextBox13_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 12); }
		private void startTextBox14_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 13); }
		private void startTextBox15_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 14); }
		private void startTextBox16_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 15); }
		private void startTextBox17_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 16); }
		private void startTextBox18_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 17); }
		private void startTextBox19_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 18); }
		private void startTextBox20_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 19); }
		private void startTextBox21_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 20); }
		private void startTextBox22_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 21); }
		private void startTextBox23_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 22); }
		private void startTextBox24_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.Start, 23); }

		/// <summary>
		/// Shared AcceptsTabChanged handler for start boxes. It computes the index with PhysPos
		/// instead of fixing it, and does nothing for a sender outside startTextBoxes.
		/// </summary>
		private void startTextBoxX_AcceptsTabChanged(object sender, EventArgs e) {TextBox txt = sender as TextBox;
			if (txt != null)
			{
				int physCtrl = PhysPos(txt, startTextBoxes);
				if (physCtrl < 0)
					return;
				LoadImage(sender, Tst.Start, physCtrl);
			}
		}

		/// <summary>
		/// A mouse-down on a start box loads its image through the same lookup, so clicking a box
		/// and tabbing to it lead to the same LoadImage call.
		/// </summary>
		private void startTextBoxX_MouseDown(object sender, MouseEventArgs e) {TextBox txt = sender as TextBox;
			if (txt != null)
			{
				int physCtrl = PhysPos(txt, startTextBoxes);
				if (physCtrl < 0)
					return;
				LoadImage(sender, Tst.Start, physCtrl);
			}
		}

		// -1 means the text box is not in the given array
		private int PhysPos(TextBox clickedTextBox, TextBox[] textBoxes)
		{
			// Scans the whole array without stopping early, so if a box appears twice the last
			// index wins, and a box that is absent leaves -1. Example: a sender stored at slot 4
			// returns 4. Equals on a TextBox compares references.
			int physCtrl = -1;
			for (int i=0; i<textBoxes.Length; i++)
				if (textBoxes[i].Equals(clickedTextBox))
					physCtrl = i;

			return physCtrl;
		}

		/// <summary>
		/// Fixed-index mouse-down handlers for start boxes, from startTextBox1 at 0 up to
		/// startTextBox24 at 23.
		/// </summary>
		private void startTextBox1_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start,  0); }
		private void startTextBox2_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start,  1); }
		private void startTextBox3_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start,  2); }
		private void startTextBox4_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start,  3); }
		private void startTextBox5_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start,  4); }
		private void startTextBox6_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start,  5); }
		private void startTextBox7_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start,  6); }
		private void startTextBox8_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start,  7); }
		private void startTextBox9_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start,  8); }
		private void startTextBox10_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start,  9); }
		private void startTextBox11_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 10); }
		private void startTextBox12_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 11); }
		private void startTextBox13_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 12); }
		private void startTextBox14_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 13); }
		private void startTextBox15_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 14); }
		private void startTextBox16_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 15); }
		private void startTextBox17_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 16); }
		private void startTextBox18_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 17); }
		private void startTextBox19_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 18); }
		private void startTextBox20_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 19); }
		private void startTextBox21_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 20); }
		private void startTextBox22_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 21); }
		private void startTextBox23_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 22); }
		private void startTextBox24_MouseDown(object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.Start, 23); }

		/// <summary>
		/// Shared AcceptsTabChanged handler for end boxes. It looks in endTextBoxes and passes
		/// Tst.End, so an index found here refers to the end side.
		/// </summary>
		private void endTextBoxX_AcceptsTabChanged(object sender, EventArgs e) {TextBox txt = sender as TextBox;
			if (txt != null)
			{
				int physCtrl = PhysPos(txt, endTextBoxes);
				if (physCtrl < 0)
					return;
				LoadImage(sender, Tst.End, physCtrl);
			}
		}

		/// <summary>
		/// Fixed-index end handlers: the same numbering as on the start side, with Tst.End passed
		/// instead of Tst.Start.
		/// </summary>
		private void endTextBox1_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.End,  0); }
		private void endTextBox2_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.End,  1); }
		private void endTextBox3_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.End,  2); }
		private void endTextBox4_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.End,  3); }
		private void endTextBox5_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.End,  4); }
		private void endTextBox6_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.End,  5); }
		private void endTextBox7_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.End,  6); }
		private void endTextBox8_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.End,  7); }
		private void endTextBox9_AcceptsTabChanged (object sender, EventArgs e)	{ LoadImage(sender, Tst.End,  8); }
		private void endTextBox10_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End,  9); }
		private void endTextBox11_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 10); }
		private void endTextBox12_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 11); }
		private void endTextBox13_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 12); }
		private void endTextBox14_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 13); }
		private void endTextBox15_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 14); }
		private void endTextBox16_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 15); }
		private void endTextBox17_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 16); }
		private void endTextBox18_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 17); }
		private void endTextBox19_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 18); }
		private void endTextBox20_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 19); }
		private void endTextBox21_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 20); }
		private void endTextBox22_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 21); }
		/// <summary>
		/// Declaration order has no effect: endTextBox24 still maps to 23 and endTextBox23 to 22.
		/// </summary>
		private void endTextBox24_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 23); }
		private void endTextBox23_AcceptsTabChanged(object sender, EventArgs e)	{ LoadImage(sender, Tst.End, 22); }


		/// <summary>
		/// Fixed-index mouse-down handlers for end boxes. They pass Tst.End with the same
		/// zero-based index that the AcceptsTabChanged handlers use for those boxes.
		/// </summary>
		private void endTextBox1_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.End,  0); }
		private void endTextBox2_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.End,  1); }
		private void endTextBox3_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.End,  2); }
		private void endTextBox4_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.End,  3); }
		private void endTextBox5_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.End,  4); }
		private void endTextBox6_MouseDown (object sender, MouseEventArgs e)	{ LoadImage(sender, Tst.End,  5); }


		#endregion

	}  // TestStartEndForm
} // StandartCameraPurchaseOrder
