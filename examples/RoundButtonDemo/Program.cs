/*
 * Shows a RoundButtonCustomWinFormsHost inside a Windows Forms window, configured through
 * SetButton, with each click updating the form title with a running count.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media;
using WpfLibCustomControls;

namespace RoundButtonDemo
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var form = new Form { Text = "Clicks: 0" };
            var host = new RoundButtonCustomWinFormsHost();
            int clicks = 0;
            host.SetButton(120, 40, 16, "Click me", Colors.White, Colors.SteelBlue, Colors.Navy, 2, Colors.Orange, Colors.LightSkyBlue, Colors.DarkBlue, Colors.Black);
            // The prefix increment makes the first click show 1.
            host.BtnClicked = () => form.Text = "Clicks: " + ++clicks;
            form.Controls.Add(host);
            Application.Run(form);
        }
    }
}
