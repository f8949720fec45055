/*
 * Lets a Windows Forms form show the WPF RoundButton inside an ElementHost that sizes itself to
 * the button. Clicks on the inner button reach the form through the BtnClicked delegate, and
 * styling goes through SetButton. CustSize reads the inner button's size in device pixels.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace WpfLibCustomControls
{
    [Obfuscation(Exclude = true)]
    [System.ComponentModel.Designer("System.Windows.Forms.Design.ControlDesigner, System.Design")]
    [System.ComponentModel.Design.Serialization.DesignerSerializer("System.ComponentModel.Design.Serialization.TypeCodeDomSerializer , System.Design", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
    public class RoundButtonCustomWinFormsHost : ElementHost
    {
        public delegate void ButtonClickHost();
        /// <summary>
        /// This is a plain delegate property, not an event: assigning it replaces any earlier
        /// handler, and leaving it null means clicks are not reported.
        /// </summary>
        public ButtonClickHost BtnClicked { get; set; }
        protected RoundButton RoundButton = new RoundButton();

        public RoundButtonCustomWinFormsHost()
        {
            this.AutoSize = true;
            this.Child = this.RoundButton;
            this.Margin = new Padding(0,0,0,0);
            RoundButton.ButtonClicked += RoundButton_ButtonClicked;
        }

        private void RoundButton_ButtonClicked()
        {
            this.BtnClicked?.Invoke();      
        }

        /// <summary>
        /// Hidden from the property grid. Reading it measures btnRound through GetElementPixelSize,
        /// while writing it only stores the value in BoxSize, so a value that was set is not what a
        /// later read returns.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(false)]
        public System.Windows.Size CustSize
        {
            get
            {
                if (this.RoundButton != null)
                {
                    return this.RoundButton.GetElementPixelSize(this.RoundButton.btnRound);
                }
                else
                    return new System.Windows.Size(0, 0);
            }
            set
            {
                if (this.RoundButton != null)
                    this.RoundButton.BoxSize = value;
            }
        }

        public void SetButton(int width, int height, int fontSize, String content, System.Windows.Media.Color foreground, System.Windows.Media.Color background, System.Windows.Media.Color border, int borderThickness, System.Windows.Media.Color mouseOverBorder, System.Windows.Media.Color mouseOverBackground, System.Windows.Media.Color pressedBackground, System.Windows.Media.Color pressedBorder)
        {
            this.RoundButton.SetButton(width, height, fontSize, content, foreground, background, border, borderThickness, mouseOverBorder, mouseOverBackground, pressedBackground, pressedBorder);
            // Runs layout immediately so that btnRound's DesiredSize already reflects the new size
            // when CustSize is next read; GetElementPixelSize does not re-measure an element whose
            // old size is non-zero.
            this.RoundButton.UpdateLayout();
        }


    }
}
