// Issues 6 and 7: the account flow from the Title's settings (sign-up, login, cloud restore/overwrite, logout, auto-login).
using NCMB;
using NurieHost;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in the xUnit collection named "server" never run in parallel with one another, and
    /// GalleryTests joins the same collection.
    /// </summary>
    [Collection("server")]
    public class AccountTests : TitleJobTest
    {
        /// <summary>
        /// Both values have nine characters, all letters and digits, so they pass the 8 to 12
        /// character and character-set checks that LoginChecksLengthAndCharactersBeforeAsking shows
        /// failing.
        /// </summary>
        const string Id = "player001";
        const string Pw = "secret123";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts from its own freshly
        /// loaded Title with the debug root present.
        /// </summary>
        public AccountTests()
        {
            // The development Title holds the logout button (DEBUG_Root/DebugLogout).
            Scenes.WithDebugRoot = true;
            Load(Scenes.Title);
        }

        /// <summary>
        /// WithDebugRoot is set through the type, so it is cleared here, ahead of the base
        /// teardown, rather than left on for the tests that follow.
        /// </summary>
        public override void Dispose()
        {
            Scenes.WithDebugRoot = false;
            base.Dispose();
        }

        /// <summary>
        /// Each sign-up starts again from the Title's account dialog. The last click submits the
        /// form, and the caller checks whether a success or a failure dialog follows.
        /// </summary>
        void SignUp(string id, string pw)
        {
            OpenAccount();
            Click("DialogAccount/btnSignUp");
            Type("DialogSignUp/inputId", id);
            Type("DialogSignUp/inputPW", pw);
            Click("DialogSignUp/btnSignUp");
        }

        /// <summary>
        /// The login dialog must already be open. Callers reach it through DialogAccount/btnLogin,
        /// or through DialogLoginFailed/btnBack after a rejected attempt.
        /// </summary>
        void Login(string id, string pw)
        {
            Type("DialogLogin/inputId", id);
            Type("DialogLogin/inputPW", pw);
            Click("DialogLogin/btnLogin");
        }

        /// <summary>An account saved with 7 ink and stage 2 cleared; after its logout this device has 3 ink and stage 2 not cleared.</summary>
        void SignUpWithCloudDataThenLogOutAndPlayOn()
        {
            // Values set before SignUp go up with the new account, as the sign-up test's inkValue
            // of 7 shows. The later values differ from them, so a restore and an overwrite can be
            // told apart.
            DM.SetTotalInkNumFunc(7);
            DM.SetIsStageClearFunc(2, 1);
            SignUp(Id, Pw);
            Click("DEBUG_Root/DebugLogout");
            DM.SetTotalInkNumFunc(3);
            DM.SetIsStageClearFunc(2, 0);
        }

        [Fact]
        public void LoginChecksLengthAndCharactersBeforeAsking()
        {
            OpenAccount();
            Click("DialogAccount/btnLogin");
            // "abc" has 3 characters, under the 8 to 12 allowed, so the length message appears.
            Login("abc", Pw);
            Assert.Equal("入力された値が正しくありません。\n\n・IDの文字数が適切ではありません。\n8～12文字内で入力してください。", TextAt("DialogLoginFailed/Text"));

            Click("DialogLoginFailed/btnBack");
            // "player-01" has 9 characters but contains a hyphen, so the character message appears
            // instead of the length one.
            Login("player-01", Pw);
            Assert.Equal("入力された値が正しくありません。\n\n・IDの文字が適切ではありません。\n半角英数文字で入力してください。", TextAt("DialogLoginFailed/Text"));
            // CurrentUser staying null shows that neither malformed entry logged anyone in.
            Assert.Null(NCMBUser.CurrentUser);
            AssertNoErrors();
        }

        [Fact]
        public void SignUpLogsInAndSavesThenLogoutAndATakenNameFails()
        {
            // The 7 ink set here is expected in the new account's inkValue, so the sign-up both
            // logs in and saves the device's data.
            DM.SetTotalInkNumFunc(7);
            SignUp(Id, Pw);

            Assert.Equal("ID : " + Id, TextAt("DialogSignUpSuccess/textExplain1"));
            Assert.Equal(Id, NCMBUser.CurrentUser.UserName);
            Assert.Equal(7, System.Convert.ToInt32(NCMBUser.CurrentUser["inkValue"]));
            // The ID and password are kept as a pair for auto-login; after the logout both become
            // empty strings.
            Assert.Equal(new[] { Id, Pw }, DM.GetAutoNormalLoginIDPWFunc());
            Click("DialogSignUpSuccess/btnClose");
            OpenAccount();
            Assert.Equal("ID : " + Id + "\n すでにログイン済みです。", TextAt("DialogLoggedIn/root/Text"));
            Click("DialogLoggedIn/root/btnClose");

            Click("DEBUG_Root/DebugLogout");
            Assert.Equal("ログアウトしました。", TextAt("DialogLogout/Text"));
            Assert.Null(NCMBUser.CurrentUser);
            Assert.Equal(new[] { "", "" }, DM.GetAutoNormalLoginIDPWFunc());
            Click("DialogLogout/btnClose");

            // Id is already taken by the account made above, so even a different valid password
            // fails. Back then returns to the sign-up form with nobody logged in.
            SignUp(Id, "another12");
            Assert.Equal("すでにIDが利用されています。\n別のIDをお試しください。", TextAt("DialogSignUpFailed/Text"));
            Click("DialogSignUpFailed/btnBack");
            Assert.True(Shown("DialogSignUp"));
            Assert.Null(NCMBUser.CurrentUser);
            AssertNoErrors();
        }

        [Fact]
        public void LoginAfterAWrongPasswordOffersToRestoreTheCloudData()
        {
            SignUpWithCloudDataThenLogOutAndPlayOn();

            OpenAccount();
            Click("DialogAccount/btnLogin");
            Login(Id, "wrongpass1");
            // A well-formed but wrong password gives only the first line of the message, without
            // the detail lines that the format checks add.
            Assert.Equal("入力された値が正しくありません。", TextAt("DialogLoginFailed/Text"));
            Click("DialogLoginFailed/btnBack");
            Login(Id, Pw);

            Assert.Equal("ID:" + Id, TextAt("DialogLoginSuccess/textExplain1"));
            // Yes restores the cloud copy: 7 ink and stage 2 cleared replace the device's 3 ink
            // and uncleared stage. The ink counter shows the 7 padded to three digits.
            Click("DialogLoginSuccess/btnYes");
            Assert.Equal(7, DM.GetTotalInkNumFunc());
            Assert.Equal(1, DM.GetIsStageClearFunc(2));
            Assert.Equal("007", TextAt("titleCanvas/inkManager/inkText"));
            Assert.True(Shown("DialogServerDataOverWriteYes"));
            Click("DialogServerDataOverWriteYes/btnClose");
            Assert.False(Shown("DialogServerDataOverWriteYes"));
            AssertNoErrors();
        }

        [Fact]
        public void DecliningTheRestoreOverwritesTheCloudDataWithThisDevice()
        {
            SignUpWithCloudDataThenLogOutAndPlayOn();

            OpenAccount();
            Click("DialogAccount/btnLogin");
            Login(Id, Pw);
            // No first asks for confirmation, and its No goes back to the restore question. Only
            // the second No, followed by Yes, overwrites the cloud copy.
            Click("DialogLoginSuccess/btnNo");
            Click("DialogServerDataOverWriteNo/btnNo");
            Assert.True(Shown("DialogLoginSuccess"));
            Click("DialogLoginSuccess/btnNo");
            Click("DialogServerDataOverWriteNo/btnYes");

            // The user is fetched again so the checks read what the server now holds: the device's
            // 3 ink and, with stage 2 reset, an empty clear record, while the device keeps its 3.
            NCMBUser.CurrentUser.FetchAsync(null);
            Assert.Equal(3, System.Convert.ToInt32(NCMBUser.CurrentUser["inkValue"]));
            Assert.Empty((System.Collections.IDictionary)NCMBUser.CurrentUser["nurieClearData"]);
            Assert.Equal(3, DM.GetTotalInkNumFunc());
            AssertNoErrors();
        }

        [Fact]
        public void AResumeLogsInAgainWithTheSavedAccountOrReportsAWrongPassword()
        {
            SignUp(Id, Pw);
            // The session ends outside the game (e.g. expired on the server).
            NCMBUser.LogOutAsync();
            // The resume logs in again with the ID and password kept at sign-up.
            Shell.Execute("resume");
            Assert.Equal(Id, NCMBUser.CurrentUser.UserName);

            // Changing the kept password to another well-formed one makes the next resume's login
            // fail. No user is logged in, and the error dialog shows the code and the message.
            DM.SetAutoNormalLoginIDPWFunc(Id, "changed123");
            NCMBUser.LogOutAsync();
            Shell.Execute("resume");
            Assert.Null(NCMBUser.CurrentUser);
            Assert.Equal("E401002\nIDまたはパスワードが正しくありません。", TextAt("DialogLoginError/Text"));
            Click("DialogLoginError/btnClose");
            Assert.False(Shown("DialogLoginError"));
            AssertNoErrors();
        }

        [Fact]
        public void LaterClosesTheAccountChoice()
        {
            OpenAccount();
            // Later closes the account choice and opens a notice of its own, which its close
            // button dismisses.
            Click("DialogAccount/btnLater");
            Assert.False(Shown("DialogAccount"));
            Click("DialogLoginLater/btnClose");
            Assert.False(Shown("DialogLoginLater"));
            AssertNoErrors();
        }
    }
}
