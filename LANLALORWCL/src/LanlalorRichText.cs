/*
 * Extends the rich text box so dragged text is moved or copied by its own code. OnDragEnter and
 * OnDragOver record whether the drag copies or moves, the source selection range, and whether the
 * data is this box's selected RTF or external text. OnDragDrop then uses those fields and the
 * caret position to insert the text and, for a move, delete the source range. The constructor and
 * key handler also send language-option messages to the native control.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LANLALOR.WCL
{
	/// <summary>
	///  RichTextBoxのテキストのドラッグドロップ機能拡張クラス
	/// </summary>
	[ToolboxBitmap( typeof( RichTextBox ) )]
	public class LanlalorRichText : RichTextBox
	{
		#region constants
		private const uint IMF_DUALFONT	= 0x0080;
		private const uint WM_USER	= 0x0400;
		private const uint WM_PAINT	= 0x000F;
		private const uint EM_SETLANGOPTIONS = (WM_USER + 120);
		private const uint EM_GETLANGOPTIONS = (WM_USER + 121);
		#endregion
		#region DLLImport
		[DllImport( "user32.dll", EntryPoint = "SendMessageA" )]
		static extern uint SendMessage( IntPtr hWnd, uint wMsg, uint wParam, uint lParam );
		#endregion
		/// <summary>
		/// Represent a data for drag n drop. 
		/// </summary>
		protected DragDropEffects _effects;
		/// <summary>
		/// Represent a start index of text. 
		/// </summary>
		protected int _selStart;
		/// <summary>
		/// Represent a length text. 
		/// </summary>
		protected int _selLength;

		/// <summary>
		/// Creates a instance of this class. 
		/// </summary>
		public LanlalorRichText()
		{
			_isShiftKeyPressed = false;
			_dataFormats	   = string.Empty;
			_dataRtf           = string.Empty;
			_mousePos          = Point.Empty;

			// Reading Handle here creates the native window inside the constructor.
			uint dwBits = SendMessage( Handle, EM_GETLANGOPTIONS, 0, 0 );

			// The IMF_DUALFONT bit is cleared from dwBits, and the result is sent as the new
			// language options.
			dwBits &= ~IMF_DUALFONT; //bitAND演算
			SendMessage( Handle, EM_SETLANGOPTIONS, 0, dwBits );
		}
		//==================================================
		//　ドラッグ&ドロップ機能拡張
		protected bool _isShiftKeyPressed;
		protected string _dataFormats;
		protected string _dataRtf;
		protected Point _mousePos;

		/// <summary>
		/// Check shift key pressed.
		/// </summary>
		/// <param name="e">key event argument.
		/// </param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			base.OnKeyDown( e );

			// Every key press sets the language options to zero, clearing all option bits.
			SendMessage( Handle, EM_SETLANGOPTIONS, 0, 0 );

			if(e.Shift)
			{
				_isShiftKeyPressed = true;
			}
		}

		/// <summary>
		/// Handle <see cref="Control.OnDragDrop"/>. 
		/// </summary>
		/// <param name="drgevent">an event data of drag n drop.
		/// </param>
		protected override void OnDragDrop( DragEventArgs drgevent )
		{
			base.OnDragDrop( drgevent );
			// The caret position is the drop point; the source range comes from the last
			// OnDragOver that chose a move.
			int dropIndex = base.SelectionStart;

			if(_dataFormats == DataFormats.Rtf)
			{
				if(_effects == DragDropEffects.Move)
				{
					// A drop inside the source range or on either of its edges changes nothing and
					// skips Refresh. For example, with a source start of 5 and length 3, drop
					// points 5 through 8 are rejected.
					if(_selStart <= dropIndex && dropIndex <= (_selStart + _selLength))
					{
						return;
					}
					else if(dropIndex > _selStart)
					{
						// A drop after the source inserts first, so the source indices stay valid,
						// then deletes the source. For example, a source at 5 with length 3
						// dropped at 10 removes 5..7, the moved text ends at 7..9, and the caret
						// is left at 10.
						base.SelectedRtf = _dataRtf;
						base.Select( _selStart, _selLength );
						this.SelectedText = string.Empty;
						base.SelectionStart = dropIndex;
					}
					else
					{
						// A drop before the source deletes first, which leaves the drop point
						// unshifted, then inserts there. For example, a source at 5 with length 3
						// dropped at 2 removes 5..7 and inserts at 2.
						base.Select( _selStart, _selLength );
						this.SelectedText = string.Empty;
						base.SelectionStart = dropIndex;
						base.SelectedRtf = _dataRtf;
					}
				}
				else
				{
					// A copy inserts at the caret and leaves the source alone.
					base.SelectedRtf = _dataRtf;
				}
			}
			else if(drgevent.Data.GetDataPresent( DataFormats.StringFormat ))
			{
				string t = drgevent.Data.GetData( DataFormats.Text ).ToString();
				// Empty text leaves the box unchanged.
				if(t != string.Empty)
				{
					// This applies the same move rules as the RTF branch, but inserts plain text;
					// OnDragOver records outside text as a copy, so it is inserted at the caret.
					if(_effects == DragDropEffects.Move)
					{
						if(_selStart <= dropIndex && dropIndex <= (_selStart + _selLength))
						{
							return;
						}
						else if(dropIndex > _selStart)
						{
							this.SelectedText = t;
							base.Select( _selStart, _selLength );
							this.SelectedText = string.Empty;
							base.SelectionStart = dropIndex;
						}
						else
						{
							base.Select( _selStart, _selLength );
							this.SelectedText = string.Empty;
							base.SelectionStart = dropIndex;
							this.SelectedText = t;
						}
					}
					else
					{
						this.SelectedText = t;
					}
				}
			}
			// The box repaints after any drop that reaches this line; the early returns above skip
			// it.
			this.Refresh();
		}
		
		/// <summary>
		/// Handle <see cref="Control.OnDragEnter"/>. 
		/// </summary>
		/// <param name="drgevent">an event h-argument of <see cref="DragEventArgs"/> type.
		/// </param>
		protected override void OnDragEnter( DragEventArgs drgevent )
		{
			// OnDragEnter reuses the DragOver logic, so the effect and recorded state are set as
			// soon as the drag enters.
			base.OnDragEnter( drgevent );
			OnDragOver( drgevent );
		}
		
		/// <summary>
		/// Handle <see cref="Control.OnDragOver"/>. 
		/// </summary>
		/// <param name="drgevent">an event h-argument of <see cref="DragEventArgs"/> type.
		/// </param>
		protected override void OnDragOver( DragEventArgs drgevent )
		{
			base.OnDragOver( drgevent );
			// When the drag carries this box's selected text, the selection's RTF is recorded as
			// the data to drop.
			if(base.SelectedRtf != string.Empty && this.SelectedText.Equals( drgevent.Data.GetData( DataFormats.Text ) ))
			{
				// KeyState bit 8 is the Ctrl key: a Ctrl-drag copies, otherwise the drag moves,
				// and the current selection range is recorded for deletion on drop.
				if((drgevent.KeyState & 8) != 0)
				{
					drgevent.Effect = DragDropEffects.Copy;
				}
				else
				{	
					drgevent.Effect = DragDropEffects.Move;
					_selStart       = base.SelectionStart;
					_selLength      = this.SelectionLength;
				}
				_dataRtf = base.SelectedRtf;
				_dataFormats = DataFormats.Rtf;
				_effects    = drgevent.Effect;
			}
			else if(drgevent.Data.GetDataPresent( DataFormats.Rtf ) || drgevent.Data.GetDataPresent( DataFormats.StringFormat ))
			{
				if((drgevent.KeyState & 8) != 0)
				{
					drgevent.Effect = DragDropEffects.Copy;
				}
				else
				{
					drgevent.Effect = DragDropEffects.Move;
					_selStart       = base.SelectionStart;
					_selLength      = this.SelectionLength;
				}
				// External data is marked as Text, so OnDragDrop inserts the plain text read from
				// the drag data; a move leaves this box's own text alone, the source removes it.
				_dataFormats = DataFormats.Text;
				_effects    = DragDropEffects.Copy;
			}
			else
				_dataFormats = string.Empty;
		}
		//==================================================
	}
}
