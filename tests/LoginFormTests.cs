/*
 * Integration tests for the login window, run against a local account server that is started once
 * for the class. Before each test, the constructor deletes the program's registry key and resets
 * the launch URI. Each test then opens a LoginForm on the Ui thread and drives its HTML view with
 * Execute calls. It checks the recorded script calls, the last message sent to MessageForm, the
 * stored settings and how many times OnLoginSuccess fired. The expected results depend on the
 * accounts in accounts.json.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELNONO.Classes;
using ELNONO.Forms;
using Xunit;

public class AccountServerFixture : IDisposable
{
    /// <summary>
    /// The server takes its URL from the ServerUrl app setting and reads accounts.json from the
    /// test output directory.
    /// </summary>
    private readonly AccountServer.Server server = new AccountServer.Server(ConfigurationManager.AppSettings["ServerUrl"],
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json"));

    /// <summary>
    /// xUnit creates this fixture once for LoginFormTests and disposes it after the last test, so
    /// Start and Stop each run once per class.
    /// </summary>
    public AccountServerFixture() { server.Start(); }

    public void Dispose() { server.Stop(); }
}

public class LoginFormTests : IClassFixture<AccountServerFixture>
{
    private const string WrongLogin = "メールアドレスかパスワードが間違っています";

    public LoginFormTests()
    {
        // xUnit runs this constructor before every test. Passing false means no exception is
        // thrown when the key is missing, so saved emails, passwords and accounts never carry over
        // from one test to the next.
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\ELNONO", false);
        // A URI without parameters keeps the window from trying a direct login while it loads.
        ELNONO.Classes.ELNONO.Instance.SetUriParams("elnono://login");
    }

    // The login window as the start opens it, once its page has loaded.
    private static LoginForm Open(Action<LoginForm> subscribe = null)
    {
        var form = new LoginForm();
        // Handlers are attached before Show, so a login that finishes during load, such as the
        // direct login with a valid token, is still counted.
        subscribe?.Invoke(form);
        form.Show();
        // More than one recorded call is taken as the sign that the page has loaded.
        Ui.Until(() => Ui.Calls(form).Length > 1);
        return form;
    }

    private static string LastMessage()
    {
        // Waits until any ShowMessage call appears, then returns the latest call whatever it is.
        Ui.Until(() => Ui.Calls(MessageForm.Instance).Any(call => call.StartsWith("ShowMessage(")));
        return Ui.Calls(MessageForm.Instance).Last();
    }

    private static void Answer(string response)
    {
        // The answer is sent as a one-element JSON array, for example Response ["yes"].
        Ui.View(MessageForm.Instance).Execute("Response [\"" + response + "\"]");
    }

    [Fact]
    public void LoginRemembersSavesAccountAndShowsNewerVersion() => Ui.Run(() =>
    {
        int logins = 0;
        using (var form = Open(f => f.OnLoginSuccess += () => logins++))
        {
            // Turning on RememberMe before Login is what makes the email and password get stored.
            Ui.View(form).Execute("RememberMe [true]");
            Ui.View(form).Execute("Login [\"multi@example.com\",\"secret\"]");

            Assert.Equal(1, logins);
            Assert.Equal("multi@example.com", Registry.Get("LastEmail"));
            Assert.Equal("secret", Registry.Get("LastPassword"));
            Assert.Equal("secret", AccountRegistry.GetAll()["multi@example.com"]);
            // This account's server reply reports a newer version, so an INFO message with a
            // download link follows the login.
            Assert.Equal("ShowMessage(\"INFO\",\"\",\"新しいバージョン 2.0.0 があります\",\"https://example.com/download\")", LastMessage());
        }
    });

    [Fact]
    public void FailedLoginShowsReasonAndRightPasswordThenLogsIn() => Ui.Run(() =>
    {
        int logins = 0;
        using (var form = Open(f => f.OnLoginSuccess += () => logins++))
        {
            Ui.View(form).Execute("Login [\"single@example.com\",\"wrong\"]");
            // A wrong password shows an ERROR with a null link, and the view then receives
            // LoginFailed().
            Assert.Equal("ShowMessage(\"ERROR\",\"\",\"" + WrongLogin + "\",null)", LastMessage());
            Assert.Equal("LoginFailed()", Ui.Calls(form).Last());

            Ui.View(form).Execute("Login [\"stopped@example.com\",\"secret\"]");
            Assert.Equal("ShowMessage(\"ERROR\",\"\",\"このアカウントは停止されています\",\"https://example.com/help\")", LastMessage());
            // The cursor must be back to Default after the failed login.
            Assert.Equal(Cursors.Default, Cursor.Current);

            // An empty email gives the same message as a wrong password.
            Ui.View(form).Execute("Login [\"\",\"secret\"]");
            Assert.Equal("ShowMessage(\"ERROR\",\"\",\"" + WrongLogin + "\",null)", LastMessage());

            Ui.View(form).Execute("Login [\"single@example.com\",\"secret\"]");
            Assert.Equal(1, logins);
            // RememberMe was never enabled in this test, so LastEmail reads back as an empty
            // string.
            Assert.Equal("", Registry.Get("LastEmail"));
        }
    });

    [Fact]
    public void RememberMeFillsTheNextWindow() => Ui.Run(() =>
    {
        using (var form = Open())
        {
            Ui.View(form).Execute("RememberMe [true]");
            Ui.View(form).Execute("Login [\"single@example.com\",\"secret\"]");
        }
        // The second window starts with the registry state that the first window saved, because
        // the constructor does not run again inside the same test.
        using (var form = Open())
        {
            var calls = Ui.Calls(form);
            Assert.Contains("SetEmailAndPassword(\"single@example.com\",\"secret\")", calls);
            Assert.Contains("DisableMultiAccount()", calls);
            Assert.Equal("SetRememberMe(true)", calls.Last());
        }
    });

    [Fact]
    public void DirectLoginWithValidTokenAndFallbackOnWrongToken() => Ui.Run(() =>
    {
        int logins = 0;
        // With a matching user id and token, the window logs in while it loads, so logins is
        // already 1 when Open returns.
        ELNONO.Classes.ELNONO.Instance.SetUriParams("elnono://login?user_id=1002&access_token=token-1002");
        using (var form = Open(f => f.OnLoginSuccess += () => logins++))
        {
            Assert.Equal(1, logins);
            Assert.Equal("1002", ELNONO.Classes.ELNONO.Instance.UserId);
        }

        // This token does not match user 1002, so the direct login fails. The button shows the
        // in-progress state and then resets, and an INFO message explains the failure.
        ELNONO.Classes.ELNONO.Instance.SetUriParams("elnono://login?user_id=1002&access_token=token-1001");
        using (var form = Open(f => f.OnLoginSuccess += () => logins++))
        {
            Assert.Equal(1, logins);
            var calls = Ui.Calls(form);
            Assert.Contains("ChangeButtonStatus(true,\"ダイレクトログイン中\")", calls);
            Assert.Contains("ChangeButtonStatus(false,\"\")", calls);
            Assert.StartsWith("ShowMessage(\"INFO\",\"\",\"ダイレクトログインが失敗しました。", LastMessage());

            Ui.View(form).Execute("Login [\"single@example.com\",\"secret\"]");
            // After the failed direct login, a normal login still works and raises the count to 2.
            Assert.Equal(2, logins);
        }
    });

    [Fact]
    public void SavedAccountsAreListedPickedAndDeletedOnYes() => Ui.Run(() =>
    {
        using (var form = Open())
        {
            Ui.View(form).Execute("RememberMe [true]");
            Ui.View(form).Execute("Login [\"multi@example.com\",\"secret\"]");
        }
        // A user id with no token opens the window with the saved accounts listed.
        ELNONO.Classes.ELNONO.Instance.SetUriParams("elnono://login?user_id=1001");
        using (var form = Open())
        {
            var calls = Ui.Calls(form);
            Assert.Contains("SetAccounts({\"multi@example.com\":\"secret\"})", calls);
            // The second-to-last call fills in the saved account, and the last call is presumably
            // SetRememberMe.
            Assert.Equal("SetEmailAndPassword(\"multi@example.com\",\"secret\")", calls[calls.Length - 2]);

            // Deleting an account first asks a QUESTION. Answering "no" keeps the entry, and
            // answering "yes" removes it from the store and from the view.
            Ui.View(form).Execute("deleteAccount [\"multi@example.com\",\"secret\"]");
            Assert.Equal("ShowMessage(\"QUESTION\",\"\",\"multi@example.comを削除しますか？\",null)", LastMessage());
            Answer("no");
            Assert.True(AccountRegistry.GetAll().ContainsKey("multi@example.com"));

            Ui.View(form).Execute("deleteAccount [\"multi@example.com\",\"secret\"]");
            Answer("yes");
            Assert.Empty(AccountRegistry.GetAll());
            Assert.Equal("RemoveAccount(\"multi@example.com\",\"secret\")", Ui.Calls(form).Last());
        }
    });
}
