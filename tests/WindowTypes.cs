// Test-side types for the two window-typed fields of UtilHelper (MainForm, LoginWindows): the WPF
// windows can't load under Mono. Nothing else of the program is replaced.
namespace WeChatPc
{
    public class StartWindows
    {
    }

    public class LoginWindow
    {
    }
}
