/*
 * A WPF user control built around one button, btnRound, that can be restyled in a single call and
 * can report its size in device pixels. Mouse-enter and click on btnRound are passed on as the
 * parameterless events ButtonMouseEnter and ButtonClicked, so subscribers never handle WPF event
 * arguments. SetButton sets size, font, text and normal colors on the button itself. It stores the
 * border, hover and pressed brushes under named keys in the RoundButtonControl element's
 * resources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

namespace WpfLibCustomControls
{
    /// <summary>
    /// Interaction logic for RoundButton.xaml
    /// </summary>
    public partial class RoundButton : UserControl
    {
        public delegate void ButtonClick();
        public event ButtonClick ButtonClicked;
        public delegate void CustomMouseEnterEvent();
        public event CustomMouseEnterEvent ButtonMouseEnter;
        /// <summary>
        /// Reads and writes btnRound's Content; the getter returns its string form.
        /// </summary>
        public String ButtonText
        {
            get { return btnRound.Content.ToString(); }
            set { btnRound.Content = value; }
        }
        /// <summary>
        /// Only stored here; the WinForms host writes it through CustSize.
        /// </summary>
        public Size BoxSize {get;set;}


        public RoundButton()
        {
            
            InitializeComponent();
            this.btnRound.MouseEnter += BtnRound_MouseEnter;
        }

        private void BtnRound_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.ButtonMouseEnter?.Invoke();
        }

        public void SetButton(int width, int height, int fontSize, String content, Color foreground, Color background, Color border, int borderThickness, Color mouseOverBorder, Color mouseOverBackground, Color pressedBackground, Color pressedBorder)
        {           
            this.btnRound.Background = new SolidColorBrush(background);
            this.btnRound.Foreground = new SolidColorBrush(foreground);
            this.btnRound.BorderThickness = new Thickness(borderThickness);
            this.btnRound.Content = content;
            this.btnRound.Height = height;
            this.btnRound.Width = width;
            this.btnRound.FontSize = fontSize;
            this.RoundButtonControl.Resources["ButtonBorder"] = new SolidColorBrush(border);
            this.RoundButtonControl.Resources["MouseOverColor"] = new SolidColorBrush(mouseOverBackground);                        
            this.RoundButtonControl.Resources["MouseOverBorderColor"] = new SolidColorBrush(mouseOverBorder);
            this.RoundButtonControl.Resources["PressedColor"] = new SolidColorBrush(pressedBackground);
            this.RoundButtonControl.Resources["PressedBorderColor"] = new SolidColorBrush(pressedBorder);
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.ButtonClicked?.Invoke();
        }


        /// <summary>
        /// Scales the element's size by the device transform of its presentation source. An element
        /// not yet shown has no source, so a temporary HwndSource with default parameters supplies
        /// the transform and is disposed right away.
        /// </summary>
        public Size GetElementPixelSize(UIElement element)
        {
            Matrix transformToDevice;
            var source = PresentationSource.FromVisual(element);
            if (source != null)
                transformToDevice = source.CompositionTarget.TransformToDevice;
            else
                using (var src = new HwndSource(new HwndSourceParameters()))
                    transformToDevice = src.CompositionTarget.TransformToDevice;

            // A zero DesiredSize means no measure pass has run yet, so the element is measured
            // with unlimited space to get its natural size.
            if (element.DesiredSize == new Size())
                element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            // Transforming a Vector applies only the scale and not any offset: at 144 DPI the
            // factor is 1.5, so 100 by 40 units becomes 150 by 60 pixels.
            return (Size)transformToDevice.Transform((Vector)element.DesiredSize);
        }
    }
}
