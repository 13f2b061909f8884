/*
 * Base WPF window that uses its own default style, runs WindowBehaviorHelper.RepairBehavior when
 * built, and drags the window on any left-button press.
 */
using System;
using System.Windows;
using System.Windows.Input;
using WeChatPc.Util;

namespace WeChatPc.Controls
{
    public class DazzleWindow : Window
    {
        public DazzleWindow()
        {
            DefaultStyleKey = typeof(DazzleWindow);
            var helper = new WindowBehaviorHelper(this);
            helper.RepairBehavior();
            MouseLeftButtonDown += DazzleWindow_MouseLeftButtonDown;
        }

        private void DazzleWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is no longer down; the empty catch ignores
                // that.
                DragMove();
            }
            catch (Exception)
            {

            }
        }
    }
}
