// Issue 9 (part): colour choice, play time, hint mode, unpainted check, zoom reset, settings reset, colour edit,
// the clear's saved data and cloud save, share/camera roll, browse mode, clear-image rebuild, corrupt save, pinch overlay,
// the clear's stars and hidden tools, the puzzle's video button.
using System;
using System.IO;
using System.Linq;
using NurieHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection("server")]
    public class PuzzleTests : GameTest
    {
        static NurieManager Nurie => Find<NurieManager>("NurieManager");

        /// <summary>The right colouring of stage 1; the clear screen's buttons come 2 s later.</summary>
        void Clear()
        {
            Paint(1, 0);
            Paint(2, 1);
            Paint(3, 2);
            Paint(4, 0);
            Assert.True(Nurie.IsGameClear);
            Engine.Run(3f);
        }

        static readonly Color Blue = new Color(0f, 0f, 1f, 1f);

        static string TrackedEvents => string.Join("\n", AppsFlyer.Log);

        [Fact]
        public void PaletteButtonMovesTheSelectionFrameAndPaintsWithItsColour()
        {
            OpenStage(1);
            Assert.True(Shown("btnColor0/selectBox"));
            Assert.False(Shown("btnChangeColorMode"));

            Paint(1, 2);

            Assert.True(Shown("btnColor2/selectBox") && Shown("btnColor2/selectPen"));
            Assert.False(Shown("btnColor0/selectBox"));
            Assert.Equal(Palette[2], PartColour(1));
            Assert.Equal(new[] { 2, -1, -1, -1 }, DM.ReadColorNumArrFunc(1, 4, Color.white, false));
            AssertNoErrors();
        }

        [Fact]
        public void PlayTimeIsSavedEveryFiveSecondsAndGoesOnAfterARestart()
        {
            OpenStage(1);
            Assert.Equal(0f, DM.GetStagePlayTimeFunc(1));
            Engine.Run(3.5f);
            float saved = DM.GetStagePlayTimeFunc(1);
            Assert.InRange(saved, 5f, 6f);

            Restart();
            OpenStage(1);
            Engine.Run(3.5f);
            Assert.InRange(DM.GetStagePlayTimeFunc(1), saved + 5f, saved + 6f);
            AssertNoErrors();
        }

        [Fact]
        public void HintModeBlocksPaintingAndBothItsBackButtonsLeaveIt()
        {
            OpenStage(1);
            Paint(1, 0);

            Assert.True(Shell.Click("btnHint"));
            Engine.Run(0.2f);
            Assert.True(Shown("hintDspRoot"));
            Assert.False(Shown("nuriePartsRoot/blockParts1"));
            Shell.Tap(Stage1[1]);
            Assert.Equal(Color.white, PartColour(2));
            Assert.Contains("trackRichEvent btn_hint", TrackedEvents);

            Assert.True(Shell.Click("hintDspRoot/btnHintModeBack"));
            Engine.Run(0.2f);
            Assert.False(Shown("hintDspRoot"));
            Assert.True(Shown("nuriePartsRoot/blockParts1"));
            Assert.False(Enumerable.Range(1, 4).Any(i => Shown("blockPartsWakuRoot/lineblockParts" + i)));

            Assert.True(Shell.Click("btnHint"));
            Assert.True(Shell.Click("hintDspRoot/btnHintBack"));
            Engine.Run(0.2f);
            Assert.False(Shown("hintDspRoot"));
            Assert.True(Shown("nuriePartsRoot/blockParts1"));
            Paint(2, 1);
            Assert.Equal(Palette[1], PartColour(2));
            AssertNoErrors();
        }

        [Fact]
        public void UnpaintedCheckCountsAndBlinksTheOutlinesOfWhiteParts()
        {
            OpenStage(1);
            Paint(1, 0);

            Assert.True(Shell.Click("btnWhiteCheck"));
            Assert.Equal("塗り残しがZ3箇所あります", TextAt("ToolCanvas/root/whiteBlockCntText"));
            Assert.Equal(new[] { false, true, true, true }, Enumerable.Range(1, 4).Select(i => Shown("blockPartsWakuRoot/lineblockParts" + i)).ToArray());
            Engine.Run(0.55f);
            Assert.False(Shown("blockPartsWakuRoot/lineblockParts2"));
            Engine.Run(0.55f);
            Assert.True(Shown("blockPartsWakuRoot/lineblockParts2"));
            Assert.False(Shown("blockPartsWakuRoot/lineblockParts1"));
            AssertNoErrors();
        }

        [Fact]
        public void ResetZoomPutsTheCameraBack()
        {
            OpenStage(1);
            Camera cam = Find<Camera>("nurieCamera");
            Vector3 pos = cam.transform.localPosition;
            float size = cam.orthographicSize;
            // Where a pinch and a pan left the camera.
            cam.orthographicSize = size / 2;
            Shell.Execute("drag 300 300 400 250");
            Assert.NotEqual(pos, cam.transform.localPosition);

            Assert.True(Shell.Click("btnResetScaleAndPos"));

            Assert.Equal(size, cam.orthographicSize);
            Assert.Equal(pos, cam.transform.localPosition);
            Assert.Contains("trackRichEvent reset_game {nurie_num=1", TrackedEvents);
            AssertNoErrors();
        }

        [Fact]
        public void SettingsResetWhitensThePictureAndClearsItsSavedState()
        {
            OpenStage(1);
            Paint(1, 1);
            Paint(2, 2);
            Engine.Run(5f);
            Assert.True(DM.GetStagePlayTimeFunc(1) > 0);

            Assert.True(Shell.Click("btnSetting"));
            Assert.True(Shown("DialogSetting"));
            Assert.False(NurieManager.IsCanTouchBlockParts);
            Assert.True(Shell.Click("DialogSetting/btnNurieReset"));
            Engine.Run(0.2f);

            Assert.False(Shown("DialogSetting"));
            Assert.Equal(Color.white, PartColour(1));
            Assert.Equal(Color.white, PartColour(2));
            Assert.Equal(new[] { -1, -1, -1, -1 }, DM.ReadColorNumArrFunc(1, 4, Color.white, false));
            Assert.Equal(0, DM.GetIsStageClearFunc(1));
            Assert.True(DM.GetStagePlayTimeFunc(1) < 1f);
            Assert.True(File.Exists(Path.Combine(DataDir, "nurieProgressColor1.es")));
            Assert.Equal(4, GameObject.Find("Scroll View/Viewport/Content").transform.childCount);
            Assert.Contains("trackRichEvent reset_game", TrackedEvents);
            Paint(1, 2);
            Assert.Equal(Palette[2], PartColour(1));
            AssertNoErrors();
        }

        [Fact]
        public void SettingsDialogStopsThePlayTimeUntilItIsClosed()
        {
            OpenStage(1);
            Assert.True(Shell.Click("btnSetting"));
            Engine.Run(6f);
            Assert.Equal(0f, DM.GetStagePlayTimeFunc(1));

            Assert.True(Shell.Click("DialogSetting/btnClose"));
            Assert.True(NurieManager.IsCanTouchBlockParts);
            Engine.Run(3.5f);
            Assert.InRange(DM.GetStagePlayTimeFunc(1), 5f, 6f);
            AssertNoErrors();
        }

        /// <summary>Drags the colour picker to a colour and lets go (the edit mode commits on release).</summary>
        void PickColour(string hex)
        {
            Assert.True(Shell.Type("colorEditRoot/ColorPicker " + hex));
        }

        void PlayWithColourEditUnlocked()
        {
            OpenStage(1, () => DM.SetUnLockColorEditNurieNum(1, 1));
        }

        [Fact]
        public void ColourEditChangesAColourAndTheBackgroundAndDecideSavesThem()
        {
            PlayWithColourEditUnlocked();
            Paint(2, 1);
            Color red = new Color(1f, 0f, 0f, 1f);

            Assert.True(Shell.Click("btnChangeColorMode"));
            Assert.True(Find<ToolManager>("NurieManager").IsColorEditMode);
            Assert.True(Shell.Click("colorEditRoot/btnEditColor1"));
            Assert.True(Shown("btnEditColor1/selectBox"));
            PickColour("#FF0000");
            Assert.Equal(red, Find<Image>("btnEditColor1/front").color);
            Assert.Equal(red, PartColour(2));
            Assert.Equal(Color.white, PartColour(1));

            Assert.True(Shell.Click("colorEditRoot/btnChangeBgColor"));
            Color grey = new Color(180 / 255f, 180 / 255f, 180 / 255f);
            Assert.Equal(1, DM.GetBGColorNumFunc(1));
            Assert.Equal(grey, PartColour(1));

            Assert.True(Shell.Click("colorEditRoot/btnDecideColor"));
            Assert.False(Find<ToolManager>("NurieManager").IsColorEditMode);
            Assert.True(DM.GetIsEditColorFunc(1));
            Assert.Equal(red, DM.GetColorEditModeColorStr(1, 1));
            Assert.Equal(red, Find<Image>("btnColor1/front").color);
            Assert.Contains("trackRichEvent btn_colorEdit", TrackedEvents);

            Restart();
            PlayWithColourEditUnlocked();
            Assert.Equal(red, Palette[1]);
            Assert.Equal(red, PartColour(2));
            Assert.Equal(grey, PartColour(1));
            AssertNoErrors();
        }

        [Fact]
        public void ColourEditCancelRestoresTheColoursAndResetGivesTheOriginals()
        {
            PlayWithColourEditUnlocked();
            Paint(1, 0);
            Color original = Palette[0];

            Assert.True(Shell.Click("btnChangeColorMode"));
            PickColour("#0000FF");
            Assert.Equal(Blue, PartColour(1));
            Assert.True(Shell.Click("colorEditRoot/btnCancelColor"));
            Assert.False(Find<ToolManager>("NurieManager").IsColorEditMode);
            Assert.Equal(original, Palette[0]);
            Assert.Equal(original, PartColour(1));
            Assert.False(DM.GetIsEditColorFunc(1));

            Assert.True(Shell.Click("btnChangeColorMode"));
            PickColour("#0000FF");
            Assert.True(Shell.Click("colorEditRoot/btnResetColor"));
            Assert.True(Find<ToolManager>("NurieManager").IsColorEditMode);
            Assert.Equal(original, Palette[0]);
            Assert.Equal(original, PartColour(1));
            AssertNoErrors();
        }

        [Fact]
        public void ClearSavesTheResultLocallyAndOnTheLoggedInAccount()
        {
            OpenStage(1, () => Find<NiftyNCMBManager>("NiftyNCMBManager").NormalSignUpFunc("player01", "secret01", null));
            Engine.Run(4f);
            Clear();

            Assert.Equal("0,1,2,0", DM.GetStageClearBlockPartsColorFunc(1));
            Assert.Equal(1, DM.GetIsPlayClearEffectFunc(1));
            Assert.Contains("trackRichEvent gameclear", TrackedEvents);

            string server = File.ReadAllText(Path.Combine(DataDir, "ncmb.json"));
            Assert.Contains("nurieClearData", server);
            Assert.Contains("\"clearColorNumStr\": \"0,1,2,0\"", server);
            AssertNoErrors();
        }

        [Fact]
        public void ClearScreenSharesToTwitterAndInstagramAndSavesToTheCameraRoll()
        {
            OpenStage(1);
            Clear();
            string name = Find<NurieNameList>("NurieManager").GetNurieNameFunc(1);

            Click("gameClearRoot/btnShareTwitter");
            string tweet = Assert.Single(TwitterKit.Unity.Twitter.Composed);
            Assert.StartsWith(name + "\n0分0", tweet);
            Assert.Contains("秒でクリア！", tweet);
            Assert.Contains("#塗り絵パズル", tweet);
            Assert.True(File.Exists(Path.Combine(DataDir, "nurieClearImg1.png")));

            Engine.Run(2f);
            Click("gameClearRoot/btnInsta");
            Assert.StartsWith("InstagramShare " + name + "\n0分0", Assert.Single(UM_ShareUtility.Log));

            Engine.Run(2f);
            Click("gameClearRoot/btnCameraRoll");
            Assert.Single(UM_Camera.Log);
            Assert.Contains("画像を保存しました。", Assert.Single(MNPopup.Log));
            Assert.Equal(3, AppsFlyer.Log.Count(l => l.StartsWith("trackRichEvent share")));
            Assert.Equal(Scenes.Game, ActiveScene);
            AssertNoErrors();
        }

        [Fact]
        public void ClearedPictureOpensItsDialogAndBrowseModeShowsItWithoutPainting()
        {
            OpenStage(1);
            Clear();
            Click("gameClearRoot/btnOK");
            Assert.Equal(Scenes.SelectStage, ActiveScene);

            Assert.True(Shell.Click("stage1/stageImg"));
            Engine.Run(2f);
            Assert.True(Shown("DialogResetInStageClear"));
            Assert.True(Shell.Click("DialogResetInStageClear/btnBrowse"));
            Engine.Run(0.2f);
            Assert.False(Shown("DialogResetInStageClear"));
            Assert.True(Shown("browseModeRoot"));
            Assert.False(Shown("colorPutRoot"));
            Shell.Tap(Stage1[0]);
            Assert.Equal(Palette[0], PartColour(1));
            Assert.Contains("trackRichEvent btn_browse_mode", TrackedEvents);

            Click("browseModeRoot/btnShareTwitter");
            Assert.Contains(Find<NurieNameList>("NurieManager").GetNurieNameFunc(1), Assert.Single(TwitterKit.Unity.Twitter.Composed));

            Click("ToolCanvas/root/btnBack");
            Assert.True(Shell.Click("stage1/stageImg"));
            Engine.Run(2f);
            Assert.True(Shell.Click("DialogResetInStageClear/btnClose"));
            Assert.True(Shown("browseModeRoot"));
            AssertNoErrors();
        }

        [Fact]
        public void ClearImageLostOnANewDeviceIsRebuiltFromTheAccount()
        {
            OpenStage(1, () => Find<NiftyNCMBManager>("NiftyNCMBManager").NormalSignUpFunc("player02", "secret02", null));
            Clear();

            // A new device: only the account (and its session) is left.
            Restart();
            foreach (string f in Directory.GetFiles(DataDir, "*", SearchOption.AllDirectories).Where(f => Path.GetFileName(f) != "ncmb.json"))
            {
                File.Delete(f);
            }
            Load(Scenes.Title);
            var ncmb = Find<NiftyNCMBManager>("NiftyNCMBManager");
            ncmb.StartCoroutine(ncmb.RecoveryDataFromServerFunc(null));
            Engine.Run(1f);
            Assert.True(DM.GetCanRecoveryNurieClearImageGenFunc(1));

            Click("btnStart");
            Assert.True(Shell.Click("stage1/btnRecoveryClearImage"));
            Engine.Run(2f);
            Assert.True(Shown("DialogNurieClearImageGen"));
            Assert.Equal(Palette[1], PartColour(2));

            Click("DialogNurieClearImageGen/btnYes");
            Assert.Equal(Scenes.SelectStage, ActiveScene);
            Assert.False(Shown("DialogStageClearTime"));
            Assert.True(File.Exists(Path.Combine(DataDir, "nurieClearImg1.png")));
            Assert.False(DM.GetCanRecoveryNurieClearImageGenFunc(1));
            AssertNoErrors();
        }

        [Fact]
        public void BrokenSaveFileOffersToDeleteTheStageData()
        {
            OpenStage(1);
            Paint(1, 1);
            string progress = Path.Combine(DataDir, "nurie/nurie1/nurieProgressColorNum1.es");
            Assert.True(File.Exists(progress));
            Click("ToolCanvas/root/btnBack");
            File.WriteAllText(Path.Combine(DataDir, "nurie/nurie1/StagePlayTime_1.es"), "\0broken");

            Assert.True(Shell.Click("stage1/stageImg"));
            Engine.Run(2f);
            Assert.True(Shown("CanvasDialogNurieStatusFileBroken(Clone)"));
            Assert.False(Shown("nuriePartsRoot/blockParts1"));

            Click("CanvasDialogNurieStatusFileBroken(Clone)/animeRoot/btnYes");
            Assert.Equal(Scenes.SelectStage, ActiveScene);
            Assert.False(File.Exists(progress));
            Assert.False(File.Exists(Path.Combine(DataDir, "nurie/nurie1/StagePlayTime_1.es")));
            Assert.Contains("trackRichEvent es2_file_broken_play_game", TrackedEvents);
            AssertNoErrors();
        }

        [Fact]
        public void PinchExplanationClosedOnceStaysClosed()
        {
            OpenStage(1);
            Assert.True(Shown("DialogPinch"));
            Assert.True(Shell.Click("DialogPinch/btnClose"));
            Assert.False(Shown("DialogPinch"));
            Assert.Equal(1, DM.GetIsDspEndPinchExplainFunc());

            Restart();
            OpenStage(1);
            Assert.False(Shown("DialogPinch"));
            AssertNoErrors();
        }

        [Fact]
        public void AClearShowsTheStarsAndHidesTheBottomToolsSoUndoCannotRepaint()
        {
            OpenStage(1);
            Clear();
            Assert.True(Shown("ParticleManager/GameClearParticleRoot/StarsBlue"));
            Assert.False(Shown("ToolCanvas/bottomBtnRoot"));
            Assert.False(Shell.Click("btnUndo"));
            Assert.Equal(Palette[0], PartColour(4));
            AssertNoErrors();
        }

        [Fact]
        public void ThePuzzlesVideoButtonGivesInk()
        {
            OpenStage(1);
            Engine.Run(6f);
            int ink = DM.GetTotalInkNumFunc();
            Click("ToolCanvas/root/btnAdMovie");
            Click("ToolCanvas/DialogShowAdMovie/btnYes");
            Assert.Equal(ink + 1, DM.GetTotalInkNumFunc());
            Click("ToolCanvas/dialogGetInkFromAdMovie(Clone)/btnClose");
            Assert.False(Shown("dialogGetInkFromAdMovie(Clone)"));
            Assert.True(DM.GetIsFirstDialogInkExplainFunc());
            AssertNoErrors();
        }
    }
}
