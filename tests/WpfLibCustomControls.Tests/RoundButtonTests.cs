/*
 * xUnit facts that run RoundButton and its Windows Forms host on fresh STA threads through OnSta.
 * Helpers reach the inner Button named btnRound, read solid brush colors and convert logical sizes
 * to device pixels. Assertions compare against the control's own properties, resources and events,
 * not against rendered output.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Xunit;

namespace WpfLibCustomControls
{
    public class RoundButtonTests
    {
        /// <summary>
        /// Runs body on a new STA thread and waits for it, because WPF objects need a
        /// single-threaded apartment; any exception is captured and rethrown on the calling thread
        /// so xUnit reports the failure.
        /// </summary>
        private static void OnSta(Action body)
        {
            ExceptionDispatchInfo error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    // Capture keeps the original stack trace for the rethrow after Join.
                    error = ExceptionDispatchInfo.Capture(e);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // This is null when body finished normally, so nothing is thrown.
            error?.Throw();
        }

        private static Button Inner(RoundButton roundButton)
        {
            // FindName returns object; the cast throws if the named element is not a Button, while
            // a missing name yields null.
            return (Button)roundButton.FindName("btnRound");
        }

        private static Color BrushColor(object brush)
        {
            // The direct cast means a brush of any other type throws InvalidCastException instead
            // of failing an assertion.
            return ((SolidColorBrush)brush).Color;
        }

        private static Size Scaled(Button button, double width, double height)
        {
            // The scale factors come from the visual's DPI; at 144 DPI both are 1.5, so 80 by 30
            // becomes 120 by 45.
            var dpi = VisualTreeHelper.GetDpi(button);
            return new Size(width * dpi.DpiScaleX, height * dpi.DpiScaleY);
        }

        [Fact]
        public void SetButtonSetsEveryPartAndButtonTextReadsAndSetsTheText()
        {
            OnSta(() =>
            {
                var roundButton = new RoundButton();
                roundButton.SetButton(80, 30, 14, "Go", Colors.Red, Colors.Green, Colors.Blue, 3, Colors.Yellow, Colors.Orange, Colors.Purple, Colors.Brown);
                var button = Inner(roundButton);
                Assert.Equal(80, button.Width);
                Assert.Equal(30, button.Height);
                Assert.Equal(14, button.FontSize);
                Assert.Equal("Go", button.Content);
                Assert.Equal(new Thickness(3), button.BorderThickness);
                Assert.Equal(Colors.Red, BrushColor(button.Foreground));
                Assert.Equal(Colors.Green, BrushColor(button.Background));
                // Border and state colors are checked as named resources on RoundButton, not as
                // properties of the inner Button.
                Assert.Equal(Colors.Blue, BrushColor(roundButton.Resources["ButtonBorder"]));
                Assert.Equal(Colors.Yellow, BrushColor(roundButton.Resources["MouseOverBorderColor"]));
                Assert.Equal(Colors.Orange, BrushColor(roundButton.Resources["MouseOverColor"]));
                Assert.Equal(Colors.Purple, BrushColor(roundButton.Resources["PressedColor"]));
                Assert.Equal(Colors.Brown, BrushColor(roundButton.Resources["PressedBorderColor"]));
                Assert.Equal("Go", roundButton.ButtonText);
                roundButton.ButtonText = "Stop";
                Assert.Equal("Stop", button.Content);
            });
        }

        [Fact]
        public void ClickRaisesButtonClickedAndMouseEnterRaisesButtonMouseEnter()
        {
            OnSta(() =>
            {
                var roundButton = new RoundButton();
                int clicks = 0, enters = 0;
                roundButton.ButtonClicked += () => clicks++;
                roundButton.ButtonMouseEnter += () => enters++;
                var button = Inner(roundButton);
                button.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                // MouseEnter is raised directly as a routed event with timestamp 0, so no real
                // pointer movement is needed.
                button.RaiseEvent(new MouseEventArgs(Mouse.PrimaryDevice, 0) { RoutedEvent = Mouse.MouseEnterEvent });
                Assert.Equal(1, clicks);
                Assert.Equal(1, enters);
            });
        }

        [Fact]
        public void GetElementPixelSizeScalesByTheDpiWithAndWithoutAPresentationSource()
        {
            OnSta(() =>
            {
                // This control is never attached to a window, so it has no presentation source.
                var loose = new RoundButton();
                loose.SetButton(80, 30, 14, "Go", Colors.Red, Colors.Green, Colors.Blue, 3, Colors.Yellow, Colors.Orange, Colors.Purple, Colors.Brown);
                Assert.Equal(Scaled(Inner(loose), 80, 30), loose.GetElementPixelSize(Inner(loose)));

                var shown = new RoundButton();
                shown.SetButton(80, 30, 14, "Go", Colors.Red, Colors.Green, Colors.Blue, 3, Colors.Yellow, Colors.Orange, Colors.Purple, Colors.Brown);
                // HwndSource gives the visual a presentation source, and the using block disposes
                // its window when the check ends.
                using (var source = new HwndSource(new HwndSourceParameters()) { RootVisual = shown })
                {
                    Assert.Equal(Scaled(Inner(shown), 80, 30), shown.GetElementPixelSize(Inner(shown)));
                }
            });
        }

        [Fact]
        public void HostHandsOnSetButtonCallsBtnClickedAndGivesCustSize()
        {
            OnSta(() =>
            {
                var host = new RoundButtonCustomWinFormsHost();
                int clicks = 0;
                host.BtnClicked = () => clicks++;
                host.SetButton(80, 30, 14, "Go", Colors.Red, Colors.Green, Colors.Blue, 3, Colors.Yellow, Colors.Orange, Colors.Purple, Colors.Brown);
                // The hosted WPF element is expected to be a RoundButton that carries the values
                // passed to host.SetButton.
                var roundButton = (RoundButton)host.Child;
                var button = Inner(roundButton);
                Assert.Equal("Go", roundButton.ButtonText);
                button.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                Assert.Equal(1, clicks);
                // CustSize is compared with the child's own pixel-size calculation rather than a
                // fixed number, so the check holds at any DPI.
                Assert.Equal(roundButton.GetElementPixelSize(button), host.CustSize);
                host.Dispose();
            });
        }
    }
}
