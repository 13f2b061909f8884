/*
 * Base window for the app's dialogs. It selects its own default style, hands itself to
 * WindowBehaviorHelper, and lets a left-button press anywhere on it drag the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WeChatPc.Util;

namespace WeChatPc.Controls
{
    public class DazzleWindow : Window
    {
        public DazzleWindow()
        {
            DefaultStyleKey = typeof(DazzleWindow);

            WindowBehaviorHelper windowBehaviorHelper = new WindowBehaviorHelper(this);
            windowBehaviorHelper.RepairBehavior();
            MouseLeftButtonDown += DazzleWindow_MouseLeftButtonDown;
        }

        private void DazzleWindow_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

             // DragMove throws InvalidOperationException when the left button is no longer down.
             // The empty catch ignores that and any other failure.
             try
            {
                DragMove();
            }
            catch (Exception)
            {
            }
        }
    }
}
