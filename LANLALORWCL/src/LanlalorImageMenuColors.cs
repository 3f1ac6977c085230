/*
 * Mutable set of eight menu colours with pink and red defaults. Every setter raises IsChanged,
 * even when the new colour equals the old one. Nothing here clears the flag, so the caller resets
 * it through the IsChanged setter after applying the colours.
 */
using System.Drawing;

namespace LANLALOR.WCL{
	public class LanlalorImageMenuColors{

		/// <summary>
		/// Starts false, so the defaults alone do not count as a change.
		/// </summary>
		private bool _isChanged = false;

		private Color _backColor = Color.Pink;
		private Color _foreColor = Color.Blue;
		private Color _gradFromColor = Color.Pink;
		private Color _gradToColor = Color.DeepPink;
		private Color _selBackColor = Color.Wheat;
		private Color _selBorderColor = Color.Red;
		private Color _selForeColor = Color.Red;
		private Color _separatorColor = Color.DeepPink;

		public Color BackColor{
			get{
				return _backColor;
			}
			set{
				_backColor = value;
				_isChanged = true;
			}
		}
		public Color ForeColor{
			get{
				return _foreColor;
			}
			set{
				_foreColor = value;
				_isChanged = true;
			}
		}
		public Color GradFromColor{
			get{
				return _gradFromColor;
			}
			set{
				_gradFromColor = value;
				_isChanged = true;
			}
		}
		public Color GradToColor{
			get{
				return _gradToColor;
			}
			set{
				_gradToColor = value;
				_isChanged = true;
			}
		}
		public Color SelBackColor{
			get{
				return _selBackColor;
			}
			set{
				_selBackColor = value;
				_isChanged = true;
			}
		}
		public Color SelBorderColor{
			get{
				return _selBorderColor;
			}
			set{
				_selBorderColor = value;
				_isChanged = true;
			}
		}
		public Color SelForeColor{
			get{
				return _selForeColor;
			}
			set{
				_selForeColor = value;
				_isChanged = true;
			}
		}
		public Color SeparatorColor{
			get{
				return _separatorColor;
			}
			set{
				_separatorColor = value;
				_isChanged = true;
			}
		}
		/// <summary>
		/// Unlike the colour setters, assigning here sets the flag to exactly the given value,
		/// which is the only way to clear it.
		/// </summary>
		public bool IsChanged{
			get{
				return _isChanged;
			}
			set{
				_isChanged = value;
			}
		}
	}
}
