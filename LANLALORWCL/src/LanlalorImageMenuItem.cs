/*
 * Owner-drawn menu entry that can carry a picture, icon, shortcut text and tag, and paints its
 * parts with GDI+ helpers. Both constructors turn on owner drawing and take the colour object held
 * by the single manager, so every entry shares one scheme and sees changes made to it. The helpers
 * draw text or a separator line, a picture or icon, and a check or radio glyph. When the item
 * state includes Disabled, each helper swaps in an embossed grey image or adds a light shadow
 * offset by one pixel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.WCL{
	public class LanlalorImageMenuItem : MenuItem{

		#region fields
		private const int imageHeight = 16;
		private const int imageWidth = 16;
		private const int topMargin = 3;
		private const int leftMargin = 2;
		private const int intervalImageAndText = 4;
		private const int rightMargin = 15;
		private const int textLeft = 22;
		private const int widthExceptText = 67;
		/// <summary>
		/// Reference to the manager's shared colour object, not a copy, so colour changes made
		/// through the manager reach this entry too.
		/// </summary>
		private LanlalorImageMenuColors _menuColors;
		private Image _image;
		private string _shortCutKey = string.Empty;
		private bool _topLevel = false;
		private object _tag = null;
		private Icon _icon = null;
		#endregion

		#region constructor
		public LanlalorImageMenuItem():base(){

			// OwnerDraw makes Windows Forms raise MeasureItem and DrawItem for this entry instead
			// of painting it itself.
			this.OwnerDraw = true;
			_menuColors = LanlalorImageMenuManager.GetInstance().MenuColors;
			this.MeasureItem += new MeasureItemEventHandler(LanlalorImageMenuItem_MeasureItem);
		}

		public LanlalorImageMenuItem( string text ): base(text){

			this.OwnerDraw = true;
			_menuColors = LanlalorImageMenuManager.GetInstance().MenuColors;
			this.MeasureItem += new MeasureItemEventHandler(LanlalorImageMenuItem_MeasureItem);
		}
		#endregion

		#region properties
		public Image Image{
			get{
				return _image;
			}
			set{
				_image = value;
			}
		}
		public Icon Icon{
			get{
				return _icon;
			}
			set{
				_icon = value;
			}
		}
		public string ShortCutKey{
			get{
				return _shortCutKey;
			}
			set{
				_shortCutKey = value;
			}
		}
		public bool TopLevel{
			get{
				return _topLevel;
			}
			set{
				_topLevel = value;
			}
		}
		public object Tag{
			get{
				return _tag;
			}
			set{
				_tag = value;
			}
		}
		#endregion

		#region overrides
		// A handler rather than an OnMeasureItem override: Mono measures an owner-drawn item only
		// when its MeasureItem event has a handler.
		private void LanlalorImageMenuItem_MeasureItem(object sender, MeasureItemEventArgs e){
			if( this.Text == "-" ){
				e.ItemHeight = topMargin;
				e.ItemWidth = widthExceptText;
				return;
			}
			SizeF textSize = e.Graphics.MeasureString(this.Text, SystemInformation.MenuFont);
			if( _topLevel ){
				e.ItemWidth = (int)textSize.Width;
				e.ItemHeight = SystemInformation.MenuHeight;
				return;
			}
			SizeF keySize = e.Graphics.MeasureString(_shortCutKey, SystemInformation.MenuFont);
			e.ItemWidth = (int)(textSize.Width + keySize.Width) + widthExceptText;
			e.ItemHeight = System.Math.Max(imageHeight, (int)textSize.Height) + topMargin * 2;
		}

		protected override void OnDrawItem(DrawItemEventArgs e){
			base.OnDrawItem(e);
			Rectangle bounds = e.Bounds;
			bool selected = (e.State & (DrawItemState.Selected | DrawItemState.HotLight)) > 0;
			bool enabled = (e.State & DrawItemState.Disabled) == 0;
			Color foreColor = selected && enabled ? _menuColors.SelForeColor : _menuColors.ForeColor;
			StringFormat sf = new StringFormat();
			sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

			// background: the image column in a gradient, the rest in the back colour
			using( Brush back = new SolidBrush(_menuColors.BackColor) ){
				e.Graphics.FillRectangle(back, bounds);
			}
			if( !_topLevel && bounds.Height > 0 ){
				Rectangle imageRect = new Rectangle(bounds.X, bounds.Y, textLeft, bounds.Height);
				using( Brush grad = new System.Drawing.Drawing2D.LinearGradientBrush(
					imageRect, _menuColors.GradFromColor, _menuColors.GradToColor, 0f) ){
					e.Graphics.FillRectangle(grad, imageRect);
				}
			}
			if( selected && enabled && this.Text != "-" ){
				Rectangle selRect = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
				using( Brush selBack = new SolidBrush(_menuColors.SelBackColor) ){
					e.Graphics.FillRectangle(selBack, selRect);
				}
				using( Pen selBorder = new Pen(_menuColors.SelBorderColor) ){
					e.Graphics.DrawRectangle(selBorder, selRect);
				}
			}

			using( Brush textBrush = new SolidBrush(enabled ? foreColor : SystemColors.GrayText) ){
				if( _topLevel ){
					SizeF size = e.Graphics.MeasureString(this.Text, SystemInformation.MenuFont);
					DrawMenuText(e, this.Text, textBrush,
						new PointF(bounds.X, bounds.Y + (bounds.Height - size.Height) / 2), sf);
				}else{
					int imageTop = bounds.Y + topMargin;
					if( this.Checked ){
						DrawMenuCheckmark(e, this.RadioCheck, foreColor, bounds.X + leftMargin, imageTop);
					}else if( _image != null ){
						DrawMenuImage(e, _image, bounds.X + leftMargin, imageTop);
					}else if( _icon != null ){
						DrawMenuIcon(e, _icon, bounds.X + leftMargin, imageTop);
					}
					DrawMenuText(e, this.Text, textBrush,
						new PointF(bounds.X + textLeft + intervalImageAndText, imageTop), sf);
					if( _shortCutKey != string.Empty ){
						SizeF keySize = e.Graphics.MeasureString(_shortCutKey, SystemInformation.MenuFont);
						DrawMenuText(e, _shortCutKey, textBrush,
							new PointF(bounds.Right - rightMargin - keySize.Width, imageTop), sf);
					}
				}
			}
			sf.Dispose();
		}
		#endregion

		#region methods
		/// <summary>
		/// Takes up the colour object that the manager currently shares.
		/// </summary>
		public void BindColors(LanlalorImageMenuColors colors){
			_menuColors = colors;
		}
		#endregion

		#region private methods
		private void DrawMenuText(
			DrawItemEventArgs e,
			string text,
			Brush textBrush,
			PointF point,
			StringFormat sf)
		{
			// Text starts three pixels right of the given point, and the disabled shadow and the
			// separator line both start from this shifted X.
			point.X += 3;
			// For a disabled entry a light copy is drawn one pixel down and right first, so the
			// normal text drawn next sits on top and looks engraved.
			if( (e.State & DrawItemState.Disabled) > 0 ){
				e.Graphics.DrawString(text, SystemInformation.MenuFont, 
					SystemBrushes.ControlLightLight, point.X + 1, point.Y + 1, sf);
			}
			// A caption of exactly "-" marks a separator: instead of text, a one-pixel line runs
			// from the shifted X to the right edge of the bounds, one pixel below the top.
			if( text != "-" ){
				e.Graphics.DrawString(text, SystemInformation.MenuFont, 
					textBrush, point, sf);
			}else{
				using (Pen p = new Pen(_menuColors.SeparatorColor, 1)){
					e.Graphics.DrawLine(p, point.X, e.Bounds.Top + 1, e.Bounds.Left + e.Bounds.Width, e.Bounds.Top + 1);
				}
			}
		}
		private void DrawMenuImage(
			DrawItemEventArgs e,
			Image img,
			int x, 
			int y)
		{
			if ((e.State & DrawItemState.Disabled) == 0){
				e.Graphics.DrawImage(img, x, y, imageWidth, imageHeight);
			}else{
				// Disabled pictures are replaced by the embossed copy, drawn one pixel larger to
				// match that copy's extra row and column.
				using (Image disabledImage = CreateDisabledImage(img)){
					e.Graphics.DrawImage(disabledImage, x, y, imageWidth + 1, imageHeight + 1);
				}
			}
		}
		private void DrawMenuIcon(
			DrawItemEventArgs e,
			Icon icon,
			int x, 
			int y)
		{
			if ((e.State & DrawItemState.Disabled) == 0){
				Rectangle r = new Rectangle(x, y, imageWidth + 2, imageHeight + 2);
				e.Graphics.DrawIcon(icon, r);
			}else{
				// The icon is turned into a bitmap so it goes through the same embossing as
				// pictures.
				using (Bitmap iconImage = icon.ToBitmap())
				using (Image disabledImage = CreateDisabledImage(iconImage)){
					e.Graphics.DrawImage(disabledImage, x, y, imageWidth + 1, imageHeight + 1);
				}
			}
		}
		// create an embossed disabled-style image from the given image.
		private Image CreateDisabledImage(Image img){
			if( img == null ){
				return null;
			}
			// The extra column and row leave room for the light pixel set at x+1, y+1 from the
			// last source pixel; pixels that are never set stay transparent.
			Bitmap bmpDisabled = new Bitmap(img.Width + 1, img.Height + 1);
			Bitmap bmpImage = new Bitmap(img);
			for( int y = 0 ; y < bmpImage.Height ; y ++ ){
				for( int x = 0 ; x < bmpImage.Width ; x ++ ){
					// Only fully opaque pixels that are not pure white are embossed. Each one
					// paints dark at its own spot and light diagonally below it, and a later
					// opaque pixel at that spot overwrites the light with dark, so light survives
					// only on lower-right edges. Example: opaque pixels at (0,0) and (1,1) give
					// dark at both and light only at (2,2).
					if(bmpImage.GetPixel(x,y).A == 255){
						if(bmpImage.GetPixel(x,y).GetBrightness() < 1.0f){
							bmpDisabled.SetPixel(x,y, SystemColors.ControlDark);
							bmpDisabled.SetPixel(x+1,y+1, SystemColors.ControlLightLight);
						}
					}
				}
			}
			bmpImage.Dispose();
			return bmpDisabled;
		}
		
		// draw a check mark to image rectangle.
		private void DrawMenuCheckmark(DrawItemEventArgs e, bool radio, Color foreColor, int x, int y){
			// generate an image of checkmark.
			Bitmap bmpCheck = new Bitmap(imageWidth, imageHeight);
			// The glyph is rendered into an off-screen bitmap; the remap applied when it is drawn
			// recolours only its pure black and pure white pixels.
			using (Graphics checkGraphics = Graphics.FromImage(bmpCheck)){
				ControlPaint.DrawMenuGlyph(
					checkGraphics, 
					0,
					0,
					imageWidth + 2,
					imageHeight + 2,
					radio == true ? MenuGlyph.Bullet : MenuGlyph.Checkmark);
			}
			
			// if the item is disabled we have to draw an offset shadow.
			if ((e.State & DrawItemState.Disabled) != 0){
				// The shadow must go first so the glyph drawn next at x, y covers it and only its
				// lower-right rim shows.
				using (System.Drawing.Imaging.ImageAttributes shadowAttributes = CreateImageAttributes(SystemColors.ControlLightLight)){
					e.Graphics.DrawImage(bmpCheck, 
						new Rectangle( x + 1, y + 1, bmpCheck.Width, bmpCheck.Height ),
						0, 0, bmpCheck.Width, bmpCheck.Height,GraphicsUnit.Pixel, 
						shadowAttributes);
				}
			}
			// draw checkmark with forecolor.
			using (System.Drawing.Imaging.ImageAttributes checkAttributes = CreateImageAttributes(foreColor)){
				e.Graphics.DrawImage(bmpCheck, 
					new Rectangle( x, y, bmpCheck.Width, bmpCheck.Height ),
					0, 0, bmpCheck.Width, bmpCheck.Height,GraphicsUnit.Pixel, 
					checkAttributes);
			}
			bmpCheck.Dispose();
		}
		
		// create a image attribute which maps a black color to other
		// and a white color to a transparent color.
		private System.Drawing.Imaging.ImageAttributes CreateImageAttributes( Color foreColor ) {
			System.Drawing.Imaging.ColorMap[] colorMap = new System.Drawing.Imaging.ColorMap[2];
			colorMap[0] = new System.Drawing.Imaging.ColorMap();
            colorMap[1] = new System.Drawing.Imaging.ColorMap();
            System.Drawing.Imaging.ImageAttributes attr;
			colorMap[0].OldColor = Color.Black;
			colorMap[0].NewColor = foreColor;
			colorMap[1].OldColor = Color.White;
			colorMap[1].NewColor = Color.Transparent;
			attr = new System.Drawing.Imaging.ImageAttributes();
			// The remap takes effect only when this object is passed to DrawImage, and it replaces
			// exact colour matches only, so grey edge pixels keep their colour.
			attr.SetRemapTable(colorMap);
			return attr;
		}
		#endregion
	}
}
