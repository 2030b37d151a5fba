/*
 * Builds MainForm as the program does and checks the key map, softkey menus and F5 handling
 * through what the device API classes print. Api calls write through Console, so ApiOutput
 * captures them with Console.SetOut; the coredll calls reach file descriptor 1 directly, so
 * KeyUpOutput redirects that descriptor to a temporary file instead. Private form fields are read
 * by name through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SoftkeysWM;
using Xunit;

// Each test builds MainForm as Program does and reads what the device's stand-ins print.
public class MainFormTests
{
    /// <summary>
    /// Each entry is a hardware key and the virtual key it is set to, as Api prints them; the
    /// delete test cuts the first two characters as the key number, so keys must stay two digits.
    /// </summary>
    static readonly string[] InstalledKeys = { "20 -> 0x5B", "21 -> 0x70", "22 -> 0x71", "23 -> 0x74" };

    [Fact]
    public void StartShowsHelpAndInstallsKeyMapInContexts1To4()
    {
        MainForm form = null;
        string[] lines = ApiOutput(() => form = new MainForm());

        Assert.Equal("Softkeys", form.Text);
        Assert.Contains("Key F2: VK_F1 (Softkey 1)\nKey F3: VK_F2 (Softkey 2)", Control<Label>(form, "lblInstruction").Text);
        var expected = from context in Enumerable.Range(1, 4)
                       from key in InstalledKeys
                       select "SysSetUserDefineKey: context " + context + ", key " + key;
        Assert.Equal(expected, lines.Where(line => line.StartsWith("SysSetUserDefineKey:")));
        // StartsWith, because Api also prints the count of user-defined keys after the state.
        Assert.StartsWith("SysSetUserDefineKeyState: True", lines.Last());
        form.Dispose();
    }

    [Theory]
    [InlineData("menuLeft", "Left softkey pressed.")]
    [InlineData("menuRight", "Right softkey pressed.")]
    public void SoftkeyWritesStatusBar(string menuItem, string status)
    {
        using (var form = new MainForm())
        {
            Control<MenuItem>(form, menuItem).PerformClick();
            Assert.Equal(status, Control<StatusBar>(form, "statusBar").Text);
        }
    }

    [Fact]
    public void ReleasingF5SendsRWinF6ChordAndOtherKeysSendNothing()
    {
        using (var form = new MainForm())
        {
            // 0x5C is VK_RWIN and 0x75 is VK_F6; the 0x2 flag bit marks key-up, so RWin and F6 are
            // pressed and then released in reverse order.
            Assert.Equal(new[] {
                "keybd_event: vk 0x5C, scan 0, flags 0x4, extra 0",
                "keybd_event: vk 0x75, scan 0, flags 0x4, extra 0",
                "keybd_event: vk 0x75, scan 0, flags 0x6, extra 0",
                "keybd_event: vk 0x5C, scan 0, flags 0x6, extra 0" }, KeyUpOutput(form, Keys.F5));
            Assert.Empty(KeyUpOutput(form, Keys.F6));
        }
    }

    [Fact]
    public void CloseDeletesKeyMapAndLeavesUserDefinedKeysDisabled()
    {
        var form = new MainForm();
        form.Show();
        string[] lines = ApiOutput(form.Close);

        var expected = from context in Enumerable.Range(1, 4)
                       from key in InstalledKeys
                       select "SysDeleteUserDefineKeyEx: context " + context + ", key " + key.Substring(0, 2);
        Assert.Equal(expected, lines.Where(line => line.StartsWith("SysDeleteUserDefineKeyEx:")));
        // A count of 0 shows that all sixteen entries were deleted before the keys were disabled.
        Assert.Equal("SysSetUserDefineKeyState: False (0 user-defined keys)", lines.Last());
    }

    static T Control<T>(MainForm form, string name)
    {
        // GetField returns null for an unknown name, so a wrong name fails here with
        // NullReferenceException.
        return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static string[] ApiOutput(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        // Empty entries are dropped, so the trailing newline adds no blank line.
        return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
    }

    [DllImport("libc")] static extern int dup(int fd);
    [DllImport("libc")] static extern int dup2(int fd, int fd2);
    [DllImport("libc")] static extern int close(int fd);

    // The coredll stand-in prints to file descriptor 1, which Console.SetOut does not reach.
    static string[] KeyUpOutput(MainForm form, Keys key)
    {
        string path = Path.GetTempFileName();
        using (var file = new FileStream(path, FileMode.Open, FileAccess.Write))
        {
            // Keeps a copy of the real stdout so the finally block can put it back even if the
            // handler throws.
            int stdout = dup(1);
            dup2(file.SafeFileHandle.DangerousGetHandle().ToInt32(), 1);
            try
            {
                // OnKeyUp is protected; invoking it through reflection still runs MainForm's
                // override.
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new KeyEventArgs(key) });
            }
            finally
            {
                dup2(stdout, 1);
                close(stdout);
            }
        }
        // Read only after the using block has closed the stream.
        string[] lines = File.ReadAllLines(path);
        File.Delete(path);
        return lines;
    }
}
