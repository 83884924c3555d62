// Issue 10: the stage generator (GenNurie scene) and the debug tools of a development build.
using System;
using System.IO;
using System.Linq;
using NurieHost;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("server")]
    public class ToolTests : GameTest
    {
        /// <summary>
        /// Side in pixels of the outline picture; the screen is set to the same size before the
        /// generator scene loads, and the expected rows, counts and file name below are derived
        /// from it.
        /// </summary>
        const int W = 64;

        /// <summary>The project folder (the generator's working directory, as the editor's); Application.dataPath is its Assets.</summary>
        readonly string project;
        /// <summary>
        /// Captured when the instance is built, so Dispose can put the process working directory
        /// back after each test.
        /// </summary>
        readonly string savedCwd = Environment.CurrentDirectory;

        /// <summary>
        /// xunit builds a new instance for every test, so each test creates the project folder
        /// under Root and points NURIE_ASSETS at its Assets folder before anything loads.
        /// </summary>
        public ToolTests()
        {
            project = Path.Combine(Root, "project");
            Directory.CreateDirectory(project);
            Environment.SetEnvironmentVariable("NURIE_ASSETS", Path.Combine(project, "Assets"));
        }

        /// <summary>
        /// Resets the global state these tests change (screen size, the debug root flag, the
        /// working directory) before the base class runs its own cleanup.
        /// </summary>
        public override void Dispose()
        {
            Screen.Reset();
            Scenes.WithDebugRoot = false;
            Environment.CurrentDirectory = savedCwd;
            base.Dispose();
        }

        string Assets => Path.Combine(project, "Assets");

        /// <summary>
        /// Where the generator writes the stage 1 files that the tests read back.
        /// </summary>
        string GenOut(string file) => Path.Combine(Assets, "Resources/game/nurie/nurieData/nurie1", file);

        /// <summary>The outline picture: W x W, transparent parts split by black lines into a bottom band (part 1),
        /// a left and a right middle part (2, 3) and a top band (4): the adjacency of stage 1 on the server; or the frame alone (one part).</summary>
        void WriteOutline(bool withTinyPart = false, bool onePart = false)
        {
            var tex = new Texture2D(W, W);
            for (int y = 0; y < W; y++)
            {
                for (int x = 0; x < W; x++)
                {
                    // Lines are the one-pixel frame plus, unless onePart, two-pixel bands at rows
                    // 20–21 and 42–43 and a two-pixel wall at columns 31–32 for rows 22–41; clear
                    // areas are rows 1–19, rows 22–41 split into x 1–30 and x 33–62, and rows
                    // 44–62.
                    bool line = x == 0 || y == 0 || x == W - 1 || y == W - 1 || (!onePart && (y == 20 || y == 21 || y == 42 || y == 43 || ((x == 31 || x == 32) && y > 21 && y < 42)));
                    // The eight pixels around (10,10) are black while (10,10) stays clear,
                    // enclosing a one-pixel part inside the bottom band.
                    bool ring = withTinyPart && Math.Abs(x - 10) <= 1 && Math.Abs(y - 10) <= 1 && !(x == 10 && y == 10);
                    tex.SetPixel(x, y, line || ring ? Color.black : Color.clear);
                }
            }
            tex.Apply();
            string dir = Path.Combine(Assets, "Resources/game/nurie/genData/nurie1");
            Directory.CreateDirectory(dir);
            // For W = 64 the file is nurie1_waku64x64.png under genData/nurie1.
            File.WriteAllBytes(Path.Combine(dir, "nurie1_waku" + W + "x" + W + ".png"), tex.EncodeToPNG());
        }

        [Fact]
        public void GeneratorWritesTheStageFiles()
        {
            WriteOutline();
            Screen.SetSize(W, W);
            Load(Scenes.GenNurie);

            Click("btnGenNurieData");
            string[] rows = File.ReadAllLines(GenOut("nurieDotData1.txt"));
            // One non-empty row per pixel row of the picture.
            Assert.Equal(W, rows.Count(r => r.Length > 0));
            // Row 1 is a clear row: 0 for each frame pixel and Range(65, 62), the numbers 65 to
            // 126, for the 62 clear pixels, i.e. 1·64 + x for x = 1 to 62.
            Assert.Equal("0/" + string.Join("/", Enumerable.Range(W + 1, W - 2)) + "/0/", rows[1]);
            // Row 20 is a line row, so all 64 entries are 0.
            Assert.Equal(string.Concat(Enumerable.Repeat("0/", W)), rows[20]);

            Click("btnGenNurieDataSequance");
            // The sequence is given two seconds of engine time to finish before its files are
            // read.
            Engine.Run(2f);
            // Parts 1 and 4 do not touch because the middle parts lie between them, while 2 and 3
            // touch across the wall at columns 31–32.
            Assert.Equal("blockParts1:2/3\nblockParts2:1/3/4\nblockParts3:1/2/4\nblockParts4:2/3\n", File.ReadAllText(GenOut("nurieBlockPartsInfo1.txt")));
            // Each position is one pixel below and left of the part's lowest-leftmost clear pixel:
            // part 3 starts at (33,22), so it is stored as 32,21.
            Assert.Equal("blockParts1:0,0/blockParts2:0,21/blockParts3:32,21/blockParts4:0,43\n", File.ReadAllText(GenOut("nurieBlockPartsPosData1.txt")));
            Assert.StartsWith("lineblockParts1:0,0/1,0/", File.ReadAllText(GenOut("nurieAroundBlockPartsDotPos1.txt")));
            // One picture is written per part, blockParts1.png to blockParts4.png.
            Assert.All(Enumerable.Range(1, 4), k => Assert.True(File.Exists(GenOut("blockParts" + k + ".png"))));
            AssertNoErrors();
        }

        [Fact]
        public void GeneratorWritesTheStageFilesOfAPictureWithOnePart()
        {
            WriteOutline(onePart: true);
            Screen.SetSize(W, W);
            Load(Scenes.GenNurie);

            Click("btnGenNurieDataSequance");
            Engine.Run(2f);
            // With only the frame drawn, the whole inside is one part, stored at 0,0.
            Assert.Equal("blockParts1:0,0\n", File.ReadAllText(GenOut("nurieBlockPartsPosData1.txt")));
            Assert.True(File.Exists(GenOut("blockParts1.png")));
            AssertNoErrors();
        }

        [Fact]
        public void GeneratorWritesNoStageFilesWhenAPartIsTooSmall()
        {
            WriteOutline(withTinyPart: true);
            Screen.SetSize(W, W);
            Load(Scenes.GenNurie);

            Click("btnGenNurieDataSequance");
            Engine.Run(2f);
            // The one-pixel part makes the sequence write neither the adjacency file nor any part
            // picture.
            Assert.False(File.Exists(GenOut("nurieBlockPartsInfo1.txt")));
            Assert.False(File.Exists(GenOut("blockParts1.png")));
            AssertNoErrors();
        }

        [Fact]
        public void WithoutItsPictureTheGeneratorWritesNothingAndAsksForTheTexture()
        {
            // No outline is written here, so the genData folder has no picture for the generator
            // to read.
            Screen.SetSize(W, W);
            Load(Scenes.GenNurie);

            Click("btnGenNurieData");
            Assert.False(File.Exists(GenOut("nurieDotData1.txt")));
            // The test expects this exact dialog text when the picture is absent.
            Assert.Equal("テクスチャ更新終了後\n再度生成ボタンを\n押してください。", TextAt("dialogNormal/Text"));
            AssertNoErrors();
        }

        [Fact]
        public void GeneratorChecksTheMinimumAreaAndDumpsTheScreen()
        {
            var logged = new System.Collections.Generic.List<string>();
            Action<string, string> onLog = (type, text) => logged.Add(text);
            WriteOutline();
            Screen.SetSize(W, W);
            Load(Scenes.GenNurie);
            // UnityEngine.Debug is written in full because the constant named Debug below hides it
            // inside this class; the handler is removed in finally so it cannot outlive a failed
            // click.
            UnityEngine.Debug.Logged += onLog;
            try
            {
                Click("btnCheckMinDot");
            }
            finally
            {
                UnityEngine.Debug.Logged -= onLog;
            }
            Assert.Contains("小さすぎる領域はないぜ！　Good Job!!", logged);
            // After the check the tool buttons under Canvas/btnRoot are no longer found.
            Assert.Null(GameObject.Find("Canvas/btnRoot"));

            // A right click shows the tool buttons again; the screen dump goes to the folder beside the project.
            Shell.Execute("tap 10 10 right");
            // The dump is written under Root, beside the project folder, not under Assets; the
            // test creates its folder before saving.
            string dump = Path.Combine(Root, "nurieData/nurie1/nurieData1.png");
            Directory.CreateDirectory(Path.GetDirectoryName(dump));
            Click("btnSaveToDotPng");
            // LoadImage replaces the 2x2 size with the PNG's, so the size check shows the dump
            // matches the W x W screen.
            var png = new Texture2D(2, 2);
            Assert.True(png.LoadImage(File.ReadAllBytes(dump)));
            Assert.Equal((W, W), (png.width, png.height));
            Assert.Null(GameObject.Find("waku"));
            AssertNoErrors();
        }

        /// <summary>
        /// These paths lead to the debug buttons, which exist only when the title is loaded with
        /// the debug root.
        /// </summary>
        const string Debug = "titleCanvas/DEBUG_Root/";
        const string Sheet = Debug + "DebugStatusSheet/";

        /// <summary>The Title of a development build (DEBUG_Root) on a first start.</summary>
        DataManager DebugTitle()
        {
            // Must be set before Load, since the flag decides whether the title is built with
            // DEBUG_Root; Dispose clears it again.
            Scenes.WithDebugRoot = true;
            Load(Scenes.Title);
            return DM;
        }

        [Fact]
        public void DebugStatusSheetEditsTheSaveData()
        {
            var dm = DebugTitle();
            int ink = dm.GetTotalInkNumFunc();
            Click(Debug + "DEBUGBtnDspStatusSheet");

            Click(Sheet + "inkNum/btnNext10");
            Click(Sheet + "inkNum/btnBack1");
            // Plus 10, then minus 1, gives a net change of 9.
            Assert.Equal(ink + 9, dm.GetTotalInkNumFunc());
            Assert.Equal((ink + 9).ToString(), TextAt(Sheet + "inkNum/Text"));
            Click(Sheet + "clearNurieNum/Toggle");
            // The clearNurieNum toggle marks stage 1 as cleared, stored as 1.
            Assert.Equal(1, dm.GetIsStageClearFunc(1));

            Click(Sheet + "purchaseAd/Toggle");
            Assert.True(dm.GetIsPurchasedUnlockAdFunc());
            // Once the ad unlock is bought, no banner is left showing.
            Assert.DoesNotContain(true, UM_AdManager.Banners.Values);

            Click(Sheet + "btnClose");
            Assert.Equal(Scenes.Title, ActiveScene);
            AssertNoErrors();
        }

        [Fact]
        public void DebugResetButtonsResetTheSaveData()
        {
            var dm = DebugTitle();
            // Non-default values are set first so that each reset button below has a visible
            // effect.
            dm.SetIsStageClearFunc(3, 1);
            dm.SetStageClearBestTimeFunc(3, 42f);
            dm.SetDailyBonusSheetNumFunc(2);
            dm.SetDailyBonusStampNumFunc(2, 4);
            dm.SetIsEditColorFunc(5, 1);
            dm.SetIsStageUnLockFunc(39, 1);
            dm.SetBelledexUnlockGalleryFunc(true);
            dm.SetBelledexUnlockGalleryFunc2(true);

            foreach (string b in new[] { "DebugBtnResetClearData", "DebugResetDailyBonusStampNum", "DebugResetDailyBonusSheetNum",
                "DebugClearEditColor", "DebugResetAdMovie", "DebugResetBelledexState", "DebugResetBelledexState2", "DebugBtnResetLastPlayDateTime" })
            {
                Click(Debug + b);
            }
            Assert.Equal(0, dm.GetIsStageClearFunc(3));
            Assert.Equal(0f, dm.GetStageClearBestTimeFunc(3));
            Assert.Equal(0, dm.GetDailyBonusStampNumFunc(2));
            Assert.Equal(0, dm.GetDailyBonusSheetNumFunc());
            Assert.False(dm.GetIsEditColorFunc(5));
            Assert.Equal(0, dm.GetIsStageUnLockFunc(39));
            Assert.False(dm.GetBelledexUnlockGalleryFunc());
            Assert.False(dm.GetBelledexUnlockGalleryFunc2());
            // Resetting the last play date sets it to today rather than clearing it.
            Assert.Equal(DateTime.Now.Date, dm.GetLastPlayAppDateFunc().Date);

            Click(Debug + "DebugActiveBelledexGallery");
            Click(Debug + "DebugActiveBelledexGallery2");
            Assert.True(dm.GetBelledexUnlockGalleryFunc());
            Assert.True(dm.GetBelledexUnlockGalleryFunc2());
            Click(Debug + "DebugWriteBigDataPlayerPrefas");
            // The default of -1 fails the range check, so the key must have been written with a
            // value from 0 to 3.
            Assert.InRange(PlayerPrefs.GetInt("progressNurieColorNum199Parts249", -1), 0, 3);
            AssertNoErrors();
        }

        [Fact]
        public void DebugAccountButtonsSaveRestoreAndLogOut()
        {
            var dm = DebugTitle();
            Click(Debug + "DebugBtnDspDialogLogin");
            Click("titleCanvas/TitleSettingRoot/DialogLogin/btnSignUp");
            Shell.Type("titleCanvas/TitleSettingRoot/DialogSignUp/inputId debugUser01");
            Shell.Type("titleCanvas/TitleSettingRoot/DialogSignUp/inputPW debugPass01");
            Click("titleCanvas/TitleSettingRoot/DialogSignUp/btnSignUp");
            // Signing up through the two dialogs leaves a logged-in user, which the server save
            // and recovery below rely on.
            Assert.NotNull(NCMB.NCMBUser.CurrentUser);

            dm.SetTotalInkNumFunc(77);
            Click(Debug + "DebugBtnSaveDataForServer");
            dm.SetTotalInkNumFunc(3);
            Click(Debug + "DebugBtnRecoveryData");
            // The 77 saved to the server replaces the local 3 on recovery, so the value made a
            // round trip through the server.
            Assert.Equal(77, dm.GetTotalInkNumFunc());

            bool push = dm.GetUsePushFunc();
            Click(Debug + "DebugBtnPushNotification");
            // The push notification button flips the stored setting each time.
            Assert.Equal(!push, dm.GetUsePushFunc());

            Click(Debug + "DebugLogout");
            Assert.Null(NCMB.NCMBUser.CurrentUser);
            AssertNoErrors();
        }

        [Fact]
        public void DebugShareButtonsComposeATweetAndShareTheScreen()
        {
            DebugTitle();
            Click(Debug + "DebugTweet");
            Click(Debug + "DebugNativeShare");
            Click(Debug + "DebugTwitterLogout");
            // Assert.Single both requires exactly one composed tweet and returns it; its parts are
            // separated by '|'.
            string tweet = Assert.Single(TwitterKit.Unity.Twitter.Composed);
            Assert.StartsWith("test msg and texture.|file://", tweet);
            Assert.EndsWith("|#ロジック2018 https://share.example/app", tweet);
            var image = new Texture2D(2, 2);
            // The tweet's image is cached under DataDir and is 640 pixels wide.
            Assert.True(image.LoadImage(File.ReadAllBytes(Path.Combine(DataDir, "cache/tmpTwitterComposePng.png"))));
            Assert.Equal(640, image.width);
            Assert.Contains("ShareMedia Title|Some text to share|750x1334", UM_ShareUtility.Log);
            Assert.Contains("LogOut", TwitterKit.Unity.Twitter.Log);
            AssertNoErrors();
        }

        [Fact]
        public void DebugSwitchesChangeLanguageAndFrameRate()
        {
            DebugTitle();
            string lang = StatusManager.LanguageStr;
            Click(Debug + "DebugChangeLanguage");
            // Changing the language keeps the title scene active, and the new language is also
            // stored in the save data.
            Assert.Equal(Scenes.Title, ActiveScene);
            Assert.NotEqual(lang, StatusManager.LanguageStr);
            Assert.Equal(StatusManager.LanguageStr, DM.GetLanguageFunc());
            Click(Debug + "DebugBtnSetFPS");
            Assert.Equal(60, Application.targetFrameRate);
            AssertNoErrors();
        }

        [Fact]
        public void AutoSolverColoursStageOneValidly()
        {
            DebugTitle();
            Click(Debug + "btnStartDEBUG");
            Click("bgCanvas/Scroll View/Viewport/Content/stage1/stageImg");
            Engine.Run(2f);
            Assert.Equal(Scenes.Game, ActiveScene);
            var judge = Find<NurieJudegeManager>("NurieManager");
            // The stage starts uncoloured, so it is not judged clear until the debug clear button
            // colours it.
            Assert.False(judge.IsJudgeClearFunc());
            Click("ToolCanvas/root/btnDebugClearTest");
            Assert.True(judge.IsJudgeClearFunc());
            AssertNoErrors();
        }

        [Fact]
        public void DevTextStartReadsStageOneContactsFromTheDevServer()
        {
            DebugTitle();
            Click(Debug + "btnStartDevText");
            Click("bgCanvas/Scroll View/Viewport/Content/stage1/stageImg");
            Engine.Run(2f);

            Assert.True(StatusManager.IsDebugReadContactTxt);
            // The dev start reads stage 1's adjacency file from the dev path on the server.
            Assert.Contains(WWW.RequestLog, u => u.Contains("/dev/nurie1/nurieBlockPartsInfo1.txt"));
            Assert.Equal("DEBUG read dev contact text file", TextAt("bgCanvas/root/debugTextLocal"));
            // Part 2 touches parts 1, 3 and 4, the same adjacency the generator test expects for
            // blockParts2.
            Assert.Equal(new[] { 1, 3, 4 }, Find<GameBlockPartsInfo>("nurieRoot/nuriePartsRoot/blockParts2").GetContactBlockPartsArrFunc());
            AssertNoErrors();
        }
    }
}
