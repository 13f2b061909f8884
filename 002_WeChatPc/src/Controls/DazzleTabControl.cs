/*
 * A TabControl subclass whose static constructor makes WPF look up its own default style, not
 * TabControl's.
 */
using System.Windows.Controls;
using System.Windows;

namespace WeChatPc.Controls
{
    public class DazzleTabControl : TabControl
    {
        static DazzleTabControl()
    {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DazzleTabControl), new FrameworkPropertyMetadata(typeof(DazzleTabControl)));
    }
    }
}
