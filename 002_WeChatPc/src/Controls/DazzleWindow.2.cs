/*
 * Base window for the app's windows that can be dragged. A left mouse press drags the window, and
 * a left click also arms one touch drag. The Window Closed event is raised again through a new
 * Closed event that derived windows can hook.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace WeChatPc.Controls
{
    public class DazzleWindow : Window
    {
        /// <summary>
        /// Hides Window.Closed; handlers attached through a DazzleWindow-typed reference are raised
        /// from DazzleWindow_Closed below.
        /// </summary>
        public new event EventHandler Closed;

        public DazzleWindow()
        {
            MouseDown += new MouseButtonEventHandler(DazzleWindow_MouseDown);
            base.IsHitTestVisible = true;
            base.SourceUpdated += new EventHandler<DataTransferEventArgs>(DazzleWindow_SourceUpdated);
            base.Closed += new EventHandler(DazzleWindow_Closed);
        }

        private void DazzleWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                base.DragMove();
            }
            if (e.ChangedButton == MouseButton.Left)
            {
                // Removing before adding keeps at most one TouchDown handler attached, however
                // many left clicks arrive.
                base.TouchDown -= new EventHandler<TouchEventArgs>(DazzleWindow_TouchDown);
                base.TouchDown += new EventHandler<TouchEventArgs>(DazzleWindow_TouchDown);
            }
        }

        private void DazzleWindow_Closed(object sender, EventArgs e)
        {
            if (Closed != null)
            {
                Closed(sender, e);
            }
        }

        private void DazzleWindow_SourceUpdated(object sender, DataTransferEventArgs e)
        {
        }

        private void DazzleWindow_TouchDown(object sender, TouchEventArgs e)
        {
            // The handler detaches itself, so each left click arms at most one touch drag.
            base.TouchDown -= new EventHandler<TouchEventArgs>(DazzleWindow_TouchDown);
            if (e.TouchDevice.Captured == null)
            {
                base.DragMove();
            }
        }
    }
}
