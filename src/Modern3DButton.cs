using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace IdaIceLicenseConnector
{
    /// <summary>
    /// Button that paints every pixel itself: backdrop, gradient face, shine and text.
    /// OnPaintBackground does nothing, so OnPaint has to cover the full bounds.
    /// </summary>
    public class Modern3DButton : Button
    {
        #region Fields

        private bool _isHovered = false;
        private bool _isPressed = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Modern3DButton class.
        /// </summary>
        public Modern3DButton()
        {
            // Set styles to prevent flicker and enable custom drawing
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            // Applies the styles set above to a control whose handle may already exist.
            UpdateStyles();
            
            // Set default appearance
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.BackColor = Color.Transparent;
            this.ForeColor = Color.White;
            this.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            this.Cursor = Cursors.Hand;
        }

        #endregion

        #region Framework Handlers

        /// <summary>
        /// Handles mouse entering the button area.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _isHovered = true;
            Invalidate();
        }

        /// <summary>
        /// Handles mouse leaving the button area.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _isHovered = false;
            // Leaving also ends the pressed look, so dragging off a held button draws it in its
            // normal colours.
            _isPressed = false;
            Invalidate();
        }

        /// <summary>
        /// Handles mouse button press events.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            _isPressed = true;
            Invalidate();
        }

        /// <summary>
        /// Handles mouse button release events.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            _isPressed = false;
            Invalidate();
        }

        /// <summary>
        /// Custom background painting.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
           // Do nothing - we'll handle painting in OnPaint
        }

        /// <summary>
        /// Gets or sets the gradient start color (top).
        /// </summary>
        [Category("Appearance")]
        [Description("The top color of the gradient")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color GradientColorTop
        {
            get { return _gradientColorTop; }
            set
            {
                _gradientColorTop = value;
                // Repaint at once so a colour change shows in the designer and at run time.
                Invalidate();
            }
        }
        private Color _gradientColorTop = Color.FromArgb(65, 105, 225); // RoyalBlue

        /// <summary>
        /// Gets or sets the gradient end color (bottom).
        /// </summary>
        [Category("Appearance")]
        [Description("The bottom color of the gradient")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color GradientColorBottom
        {
            get { return _gradientColorBottom; }
            set
            {
                _gradientColorBottom = value;
                Invalidate();
            }
        }
        private Color _gradientColorBottom = Color.FromArgb(25, 65, 185); // Slightly darker blue

        /// <summary>
        /// Custom painting for a modern 3D appearance.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Guard against invalid paint dimensions during control creation
            if (Width == 0 || Height == 0)
                return;
                
            Graphics graphics = e.Graphics;
            // Set high quality rendering
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.CompositingQuality = CompositingQuality.HighQuality;

            // bounds covers the whole control. The face drawn later is 2 pixels narrower and
            // shorter, and is shifted right and down by 2 when pressed, so the backdrop shows as a
            // 2-pixel strip that moves from right and bottom to left and top.
            Rectangle bounds = new Rectangle(0, 0, Width, Height);

            // Draw background that matches parent control's gradient
            if (Parent != null && Parent.Width > 0 && Parent.Height > 0)
            {
                // Calculate parent gradient colors at this button's position
                int gradientHeight = Parent.Height;
                // Top is relative to the parent, which is the same space the factors divide by the
                // parent's height.
                float topY = this.Top;
                float bottomY = this.Top + this.Height;
                
                // Calculate gradient colors at top and bottom of button
                Color colorStart = Color.FromArgb(30, 39, 73);  // Dark blue
                Color colorEnd = Color.FromArgb(44, 62, 120);   // Medium blue
                
                // Fraction of the parent's height at the button's top edge; the backdrop blends
                // from colorStart at the parent's top to colorEnd at its bottom. Example: Top 100
                // in a 400-pixel-tall parent gives 0.25, so red is 30 + 14 * 0.25 = 33.5,
                // truncated to 33.
                float topFactor = topY / gradientHeight;
                float bottomFactor = bottomY / gradientHeight;
                
                Color buttonBgTop = Color.FromArgb(
                    (int)(colorStart.R + (colorEnd.R - colorStart.R) * topFactor),
                    (int)(colorStart.G + (colorEnd.G - colorStart.G) * topFactor),
                    (int)(colorStart.B + (colorEnd.B - colorStart.B) * topFactor)
                );
                
                Color buttonBgBottom = Color.FromArgb(
                    (int)(colorStart.R + (colorEnd.R - colorStart.R) * bottomFactor),
                    (int)(colorStart.G + (colorEnd.G - colorStart.G) * bottomFactor),
                    (int)(colorStart.B + (colorEnd.B - colorStart.B) * bottomFactor)
                );
                
                // Draw gradient background matching parent's style
                using (LinearGradientBrush bgBrush = new LinearGradientBrush(
                    bounds,
                    buttonBgTop,
                    buttonBgBottom,
                    LinearGradientMode.Vertical))
                {
                    graphics.FillRectangle(bgBrush, bounds);
                }
            }

            // Create button shape with slight offset based on state
            Rectangle buttonRect = _isPressed ? 
                new Rectangle(bounds.X + 2, bounds.Y + 2, bounds.Width - 2, bounds.Height - 2) : 
                new Rectangle(bounds.X, bounds.Y, bounds.Width - 2, bounds.Height - 2);

            // Modern subtle gradient - blue themed with subtle contrast
            Color color1 = _gradientColorTop;
            Color color2 = _gradientColorBottom;

            // Hover effect - lightened gradient
            if (_isHovered && !_isPressed)
            {
                // Pressed takes precedence over hover. Each channel rises by 30 and stops at 255,
                // so the default top (65,105,225) becomes (95,135,255).
                color1 = LightenColor(_gradientColorTop, 30);
                color2 = LightenColor(_gradientColorBottom, 30);
            }
            // Pressed effect - darkened gradient
            else if (_isPressed)
            {
                // Each channel drops by 20 and stops at 0, so the default top (65,105,225) becomes
                // (45,85,205).
                color1 = DarkenColor(_gradientColorTop, 20);
                color2 = DarkenColor(_gradientColorBottom, 20);
            }

            // Draw the main button with modern vertical gradient. A control at most 2 pixels wide or
            // tall has an empty face, which a gradient brush cannot take, so only the backdrop shows.
            if (buttonRect.Width > 0 && buttonRect.Height > 0)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(
                    buttonRect,
                    color1,
                    color2,
                    LinearGradientMode.Vertical))
                {
                    graphics.FillRectangle(brush, buttonRect);
                }
            }

            // Modern flat design with subtle shine effect at top
            Rectangle shineRect = new Rectangle(
                buttonRect.X + 2,
                buttonRect.Y + 2,
                buttonRect.Width - 4,
                (int)(buttonRect.Height * 0.2));
                
            // Shine covers the top fifth of the face, inset 2 pixels, fading from alpha 35 (10
            // when pressed) to fully transparent. A 40-pixel-tall control has a 38-pixel face,
            // giving a 7-pixel shine (7.6 truncated). A control at most 6 pixels tall or 4 wide
            // has no shine.
            if (shineRect.Width > 0 && shineRect.Height > 0)
            {
                using (LinearGradientBrush shineBrush = new LinearGradientBrush(
                    shineRect,
                    Color.FromArgb(_isPressed ? 10 : 35, 255, 255, 255),  // Lighter at top
                    Color.FromArgb(0, 255, 255, 255),   // Transparent at bottom
                    LinearGradientMode.Vertical))
                {
                    graphics.FillRectangle(shineBrush, shineRect);
                }
            }

            // Draw text centered on the button
            TextRenderer.DrawText(
                graphics,
                Text,
                Font,
                buttonRect,
                ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Lightens a color by a specified amount.
        /// </summary>
        private Color LightenColor(Color color, int amount)
        {
            // Alpha is kept as given, and each channel is capped at 255 so Color.FromArgb gets no
            // value above its range.
            return Color.FromArgb(
                color.A,
                Math.Min(255, color.R + amount),
                Math.Min(255, color.G + amount),
                Math.Min(255, color.B + amount));
        }

        /// <summary>
        /// Darkens a color by a specified amount.
        /// </summary>
        private Color DarkenColor(Color color, int amount)
        {
            // Alpha is kept as given, and each channel is floored at 0 so Color.FromArgb gets no
            // negative value.
            return Color.FromArgb(
                color.A,
                Math.Max(0, color.R - amount),
                Math.Max(0, color.G - amount),
                Math.Max(0, color.B - amount));
        }

        #endregion
    }
}
