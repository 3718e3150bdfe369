/*
 * A calendar button built on CoolButtonCtrl, preset to 72 by 29 pixels with the localized Today
 * caption.
 */
using System.Drawing;

using MELSAVIA.Resources;

namespace MELSAVIA.UI.Calendar
{
    class TodayButtonCtrl : Common.UIControls.CoolButtonCtrl
	{
        public TodayButtonCtrl()
            : base()
        {
            Size = new Size(72, 29);
            ButtonText = Strings.Today;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CTodayButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.DoubleBuffered = true;
            this.Name = "TodayButton";
            this.ResumeLayout(false);
        }
	}
}
