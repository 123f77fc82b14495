/*
 * Shows an HTML login page inside the form and handles the calls its script makes. A Login call
 * sets the credentials on the ELNONO singleton and logs in, then saves or clears the remembered
 * credentials in the registry and raises OnLoginSuccess. After the page loads, OnLoadEnd first
 * tries a direct login with a URI access token, then fills in the remembered email and password,
 * the multi-account list and the remember-me state. The remember-me flag is stored in the registry
 * when the page toggles it and read back on the next load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ELNONO.Classes;

namespace ELNONO.Forms
{
    /// <summary>
    /// ログインフォーム
    /// </summary>
    public class LoginForm : BaseForm
    {
        // ログイン成功ハンドラ
        public delegate void LoginSuccessHandler();

        /// <summary>
        /// ログイン成功イベント
        /// </summary>
        public event LoginSuccessHandler OnLoginSuccess;

        /// <summary>
        /// ログイン情報保存
        /// </summary>
        private bool rememberMe = false;

        private System.ComponentModel.IContainer components;

        public LoginForm() : base()
        {
            // Makes the shared message window owned by this form, so it stays above the form when
            // errors or version notes are shown.
            AddOwnedForm(MessageForm.Instance);

            this.Text = "ELNONO Live Login";

            // JSの関数呼び出しをLoginFormでハンドルする
            ui.OnExecuteExternal += delegate (string func, object[] args)
            {
                // Only Login is handled here; deleteAccount and RememberMe go through the
                // OnExecuteExternal override below.
                if (func == "Login")
                {
                    this.Login(args);
                }
            };

            Cursor.Current = Cursors.WaitCursor;

            // フォームのサイズを強制的に初期化
            this.Size = new Size(0, 0);
            // The page content comes from an embedded resource; OnLoadEnd runs once it has
            // finished loading, and only then can the page functions be called.
            this.ui.Load("login.html", Properties.Resources.login);
        }

        /// <summary>
        /// ログイン
        /// </summary>
        /// <param name="args">ログイン情報 [ "メールアドレス", "パスワード" ] の配列</param>
        private void Login(object[] args)
        {
            // Disabling the form blocks a second Login call while one is still running; every path
            // that returns from the login attempt re-enables it.
            if (this.Enabled == false) return;
            this.Enabled = false;

            Cursor.Current = Cursors.WaitCursor;

            // 引数からメールアドレスとパスワードを取得
            string email = Convert.ToString(args[0]);
            // Convert.ToString turns a null argument into an empty string, so a missing field
            // becomes a blank value rather than a null.
            string password = Convert.ToString(args[1]);

            // ログイン
            ELNONO.Classes.ELNONO elnono = ELNONO.Classes.ELNONO.Instance;
            elnono.Email = email;
            elnono.Password = password;
            if(elnono.Login() == true)
            {
                // ログイン情報を記録
                Registry.Set("LastEmail", (rememberMe ? email : ""));
                // With remember-me off, both values are overwritten with empty strings, which also
                // clears credentials saved by an earlier login.
                Registry.Set("LastPassword", (rememberMe ? password : ""));

                // アカウント情報を更新
                elnono.LoadUserSettings();

                // アカウント情報を記録
                if (elnono.IsMultiAccountOK && rememberMe) AccountRegistry.Add(email, password, elnono.UserId);

                // Listeners are raised before the cursor and Enabled state are restored, so their
                // work runs while the form is still disabled.
                if (OnLoginSuccess != null)
                {
                    OnLoginSuccess();
                }

                Cursor.Current = Cursors.Default;
                this.Enabled = true;

                LatestVersionJson latestVersion = elnono.GetLatestVersion();
                // A version note is shown only when the check succeeded and returned a non-empty
                // description.
                if (latestVersion != null && latestVersion.success == true && latestVersion.desc != "")
                {
                    MessageForm.Instance.Show(MessageForm.Type.INFO, "", latestVersion.desc, latestVersion.url);
                }
            }
            else
            {
                // An empty error_desc means the server gave no reason, so a fixed
                // wrong-credentials message is shown instead.
                if (elnono.error_desc == "")
                {
                    MessageForm.Instance.Show(MessageForm.Type.ERROR, "", "メールアドレスかパスワードが間違っています");
                }
                else
                {
                    string desc = "";
                    // The Japanese description is preferred. The English one is used when the
                    // Japanese one is null or empty.
                    if (elnono.error_desc_jpn != null && elnono.error_desc_jpn != "")
                    {
                        desc = elnono.error_desc_jpn;
                    }
                    else
                    {
                        desc = elnono.error_desc;
                    }
                    MessageForm.Instance.Show(MessageForm.Type.ERROR, "", desc, elnono.error_url);
                    // The error fields are cleared after display so that a later failure with no
                    // reason does not show this stale text again.
                    elnono.error_desc = "";
                    elnono.error_desc_jpn = "";
                    elnono.error_url = "";
                }
                Cursor.Current = Cursors.Default;
                this.Enabled = true;
                // Tells the page the attempt failed so it can reset its own controls.
                ui.Call("LoginFailed");
            }
        }

        protected override void OnLoadEnd()
        {
            base.OnLoadEnd();

            // データ復元
            // ダイレクトログインボタン
            // ログイン情報記録

            rememberMe = Convert.ToBoolean(Registry.Get("RememberMe"));

            // ログインをダイレクト化する
            ELNONO.Classes.ELNONO elnono = ELNONO.Classes.ELNONO.Instance;
            // When the direct login succeeds, the method returns early and the manual-entry fields
            // are never filled.
            if (elnono.IsDirectLogin == true)
            {
                Call("ChangeButtonStatus", true, "ダイレクトログイン中");
                if (elnono.IsValidUriParamAccessToken() == true)
                {
                    elnono.LoadUserSettings();
                    if (OnLoginSuccess != null)
                    {
                        OnLoginSuccess();
                    }
                    Cursor.Current = Cursors.Default;
                    this.Enabled = true;

                    LatestVersionJson latestVersion = elnono.GetLatestVersion();
                    if (latestVersion != null && latestVersion.success == true && latestVersion.desc != "")
                    {
                        MessageForm.Instance.Show(MessageForm.Type.INFO, "", latestVersion.desc, latestVersion.url);
                    }
                    return;
                }
                else
                {
                    // On failure the button is reset and execution falls through to the normal
                    // credential form.
                    Call("ChangeButtonStatus", false, "");
                    MessageForm.Instance.Show(MessageForm.Type.INFO, "", "ダイレクトログインが失敗しました。お手数ですがユーザ名とパスワードを入力してログインしてください。");
                }
            }

            // ログイン情報を設定にセットする
            // ログイン情報を表示する
            if (rememberMe == true)
            {
                object email = Registry.Get("LastEmail");
                // Registry values may be missing; empty strings stand in so that ToString below
                // does not get a null.
                if (email == null)
                {
                    email = "";
                }
                object password = Registry.Get("LastPassword");
                if (password == null)
                {
                    password = "";
                }
                Call("SetEmailAndPassword", email.ToString(), password.ToString());
            }

            // マルチアカウント
            if (elnono.IsMultiAccountOK == true)
            {
                Dictionary<string, string> accounts = AccountRegistry.GetAll();
                // In multi-account mode this runs after the remembered-credentials step, so the
                // saved account for the last user replaces those fields when it is found.
                Call("SetAccounts", accounts);

                // マルチアカウント時、前回終了時のユーザのメールアドレスを指定する
                // パスワードが設定されていない場合、自動的に空欄になる
                string email = AccountRegistry.GetEmailFromUserId(elnono.UriParamUserId);
                if (accounts.ContainsKey(email))
                {
                    Call("SetEmailAndPassword", email, accounts[email]);
                }
            }
            else
            {
                Call("DisableMultiAccount");
            }

            // ログイン情報保存
            Call("SetRememberMe", rememberMe);
        }

        protected override void OnExecuteExternal(string func, object[] args)
        {
            // The base handler runs first for every call, and then only these two names get extra
            // handling here.
            base.OnExecuteExternal(func, args);

            switch (func)
            {
                case "deleteAccount":

                    string email = (string)args[0];
                    string password = (string)args[1];

                    // Email and password are captured by the callback; the account is removed from
                    // the registry and from the page only when the answer is exactly yes.
                    MessageForm.Instance.Show(MessageForm.Type.QUESTION, "", email + "を削除しますか？", null,
                    delegate (string response)
                    {
                        if ("yes".Equals(response))
                        {
                            AccountRegistry.Delete(email);
                            Call("RemoveAccount", email, password);
                        }
                    });
                    break;

                case "RememberMe":

                    // An empty argument array is ignored, and the stored flag then keeps its
                    // previous value.
                    if (args.Length > 0)
                    {
                        rememberMe = (bool)args[0];
                        // The flag is saved at once, so OnLoadEnd reads the same value on the next
                        // start even if no login follows.
                        Registry.Set("RememberMe", rememberMe);
                    }
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal and only if it was created,
            // before the base form cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "LoginForm";
        }
    }
}
