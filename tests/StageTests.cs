// Issue 4: a stage played to the end through the host's typed commands (click a colour button, tap a part).
using System.IO;
using System.Linq;
using NurieHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection("server")]
    public class StageTests : GameTest
    {
        /// <summary>
        /// Path prefix of the colour buttons; a button's full path is this prefix plus "btnColor"
        /// and its colour number, starting at 0.
        /// </summary>
        const string Colors = "ToolCanvas/colorEditModeRoot/colorPutRoot/Scroll View/Viewport/Content/";
        /// <summary>
        /// Path prefix of the paintable parts, whose names are "blockParts" plus a number starting
        /// at 1.
        /// </summary>
        const string Parts = "nurieRoot/nuriePartsRoot/";

        /// <summary>
        /// One writer collects the text of every command a test runs, so each Do call has to
        /// measure where its own text begins.
        /// </summary>
        readonly StringWriter output = new StringWriter();

        /// <summary>A typed command as the user enters it; fails when the host could not carry it out.</summary>
        void Do(string line)
        {
            // Remembering the buffer's length before the command means only the text this command
            // adds is searched, so a failure message from an earlier command cannot fail a later
            // one.
            int from = output.GetStringBuilder().Length;
            // Each command gets a fresh Shell, but all of them write into the same output.
            new Shell(output).Execute(line);
            string said = output.ToString().Substring(from);
            // Only these four phrases count as the host failing to carry out the command; any
            // other reply, or none at all, passes. The assertion message carries the command and
            // its reply.
            Assert.False(said.Contains("no active object") || said.Contains("nothing to click") || said.Contains("not interactable")
                || said.Contains("bad arguments"), line + ": " + said);
        }

        /// <summary>Stage 1's parts 1, 2, ... painted in turn with these colours, by typed commands.</summary>
        void PaintParts(params int[] colors)
        {
            // The i-th colour goes to the i-th entry of Stage1, so Stage1 needs at least as many
            // entries as colours are given. For PaintParts(1, 2) the steps are: click btnColor1,
            // tap Stage1[0], click btnColor2, tap Stage1[1].
            for (int i = 0; i < colors.Length; i++)
            {
                // The click comes before the tap because a tap paints with whichever colour button
                // was clicked last.
                Do("click btnColor" + colors[i]);
                Do("tap " + Stage1[i]);
            }
        }

        /// <summary>
        /// Reads the colour numbers held in the running scene, while Saved reads them back from the
        /// progress file; the tests compare both, with -1 for a part not yet painted.
        /// </summary>
        static int[] Painted()
        {
            return Find<NuriePutColorManager>("NurieManager").GetBlockPartsColorNumArrFunc();
        }

        /// <summary>
        /// Checks that the progress file exists first, so a missing file fails here and not inside
        /// ReadColorNumArrFunc.
        /// </summary>
        int[] Saved(int n)
        {
            // For n = 1 this is nurie/nurie1/nurieProgressColorNum1.es under DataDir, the same
            // file the lost-file test deletes.
            Assert.True(File.Exists(Path.Combine(DataDir, "nurie/nurie" + n + "/nurieProgressColorNum" + n + ".es")));
            return DM.ReadColorNumArrFunc(n, 0, Color.white, false);
        }

        [Fact]
        public void ACardOpensTheStageWithItsColourButtonsAndParts()
        {
            OpenStage(2);

            Assert.Equal(Scenes.Game, ActiveScene);
            Assert.Equal(2, Find<NurieManager>("NurieManager").NurieNum);
            // The picture bundle has to come from the release Android path for stage 2.
            Assert.Contains(WWW.RequestLog, u => u.EndsWith("/release/Android/nurie/nurie2/nuriego2.assetBundle"));
            Assert.True(NurieManager.IsCanTouchBlockParts);
            // Stage 2 has the colour buttons btnColor0 to btnColor3.
            for (int i = 0; i < 4; i++)
            {
                Assert.NotNull(Find<Button>(Colors + "btnColor" + i));
            }
            for (int k = 1; k <= 5; k++)
            {
                Assert.NotNull(Find<GameBlockPartsInfo>(Parts + "blockParts" + k));
            }
            // No blockParts6, so stage 2 has exactly the five parts found above.
            Assert.Null(GameObject.Find(Parts + "blockParts6"));
            // The loading cover has to be gone once the stage is ready.
            Assert.Null(GameObject.Find("ToolCanvas/nowLoading"));
            AssertNoErrors();
        }

        [Fact]
        public void PaintingSavesProgressAndARestartBringsItBack()
        {
            OpenStage(1);
            PaintParts(1, 2);
            // The file is already written right after the two taps, with no wait: parts 1 and 2
            // hold colours 1 and 2, and the other two parts stay -1.
            Assert.Equal(new[] { 1, 2, -1, -1 }, Saved(1));

            // Restarting and reopening shows that the painting comes back from the file and not
            // from memory left in the scene.
            Restart();
            OpenStage(1);

            Assert.Equal(new[] { 1, 2, -1, -1 }, Painted());
            // Part 2 was painted with colour number 2, so its colour must be Palette[2]; the
            // palette is indexed by colour number.
            Assert.Equal(Palette[2], PartColour(2));
            AssertNoErrors();
        }

        [Fact]
        public void ALostColourNumberFileIsWrittenAgainAndTheStageOpens()
        {
            OpenStage(1);
            PaintParts(1, 2);
            // Only the colour-number file is removed; everything else from the first run is left
            // in place.
            File.Delete(Path.Combine(DataDir, "nurie/nurie1/nurieProgressColorNum1.es"));

            Restart();
            OpenStage(1);

            // The painting went with the file: the stage opens white, with a full file again.
            Assert.Equal(Scenes.Game, ActiveScene);
            Assert.Equal(new[] { -1, -1, -1, -1 }, Painted());
            Assert.Equal(new[] { -1, -1, -1, -1 }, Saved(1));
            AssertNoErrors();
        }

        [Fact]
        public void UndoTakesBackTheLastPaint()
        {
            OpenStage(1);
            PaintParts(1, 2);

            Do("click btnUndo");

            // One undo takes back only the second paint, in memory and in the file alike.
            Assert.Equal(new[] { 1, -1, -1, -1 }, Painted());
            Assert.Equal(new[] { 1, -1, -1, -1 }, Saved(1));

            // Undo goes no further back than the stage as it was opened.
            Do("click btnUndo");
            // Two paints and then three undos: the third undo has nothing left to take back and
            // leaves every part at -1.
            Do("click btnUndo");
            Assert.Equal(new[] { -1, -1, -1, -1 }, Saved(1));
            Assert.Equal(Color.white, PartColour(1));
            AssertNoErrors();
        }

        [Fact]
        public void NeighboursOfOneColourDoNotClearAndTheHintShowsJustThem()
        {
            OpenStage(1);
            // Parts 1 and 2 both get colour 0 here, so unlike the clearing order 0, 1, 2, 0 used
            // further down, this colouring must not count as a clear.
            PaintParts(0, 0, 1, 2);

            Assert.False(Find<NurieManager>("NurieManager").IsGameClear);
            Assert.Null(GameObject.Find("ToolCanvas/gameClearRoot"));
            // The clear flag reads 0 for a stage that is not cleared and 1 for one that is, as the
            // clearing test below shows.
            Assert.Equal(0, DM.GetIsStageClearFunc(1));

            Do("click btnHint");

            // Range(1, 4) gives k = 1 to 4. GameObject.Find only finds active objects, so this
            // lists the parts that are still visible after the hint.
            string[] shown = Enumerable.Range(1, 4).Where(k => GameObject.Find(Parts + "blockParts" + k) != null).Select(k => "blockParts" + k).ToArray();
            Assert.Equal(new[] { "blockParts1", "blockParts2" }, shown);
            // The pattern needs a lone 2 with a non-digit on each side, so a count of 12 or 20
            // fails, and so does a 2 at the very start or end of the text.
            Assert.Matches(@"\D2\D", TextAt("ToolCanvas/hintDspRoot/hintCntText"));
            AssertNoErrors();
        }

        [Fact]
        public void ARightColouringClearsAndOkSavesThePictureAndReturnsToTheGallery()
        {
            OpenStage(1);
            // Waiting 3 seconds before painting is what lets the clear time be checked as at least
            // 3.
            Do("wait 3");
            PaintParts(0, 1, 2, 0);

            Assert.True(Find<NurieManager>("NurieManager").IsGameClear);
            Assert.NotNull(GameObject.Find("ToolCanvas/gameClearRoot"));
            var data = DM;
            Assert.Equal(1, data.GetIsStageClearFunc(1));
            float time = data.GetStageClearTimeFunc(1);
            Assert.True(time >= 3, "clear time " + time);
            // On a first clear the best time is simply this clear's time.
            Assert.Equal(time, data.GetStageClearBestTimeFunc(1));
            Assert.Contains("PlaySound _drawSE", DarkTonic.MasterAudio.MasterAudio.Log);
            Assert.Equal("PlaySound _gameClearJingle", DarkTonic.MasterAudio.MasterAudio.Log.Last());

            // The clear frame's fades: the second title, enlarged when its fade-in completes, shrinks back, then fades out.
            Engine.Run(0.5f);
            Transform title2 = GameObject.Find("gameClearRoot/txtGameClear2").transform;
            Assert.InRange(title2.localScale.x, 1.05f, 1.5f);
            // After three more seconds the first title is fully opaque, and the second one is back
            // at scale 1 and fully transparent; the tuple compares both values at once.
            Do("wait 3");
            Assert.Equal(1f, Find<Image>("gameClearRoot/txtGameClear1").color.a);
            Assert.Equal((Vector3.one, 0f), (title2.localScale, title2.GetComponent<Image>().color.a));
            Do("click btnOK");
            Do("wait 2");

            byte[] png = File.ReadAllBytes(Path.Combine(DataDir, "nurieClearImg1.png"));
            // In a PNG, bytes 16 to 23 are the IHDR chunk's width and height, each big-endian
            // after the 8-byte signature and the chunk's length and type; 0, 0, 4, 0 is 4 × 256.
            Assert.Equal(new byte[] { 0, 0, 4, 0, 0, 0, 4, 0 }, png.Skip(16).Take(8).ToArray()); // 1024 x 1024
            Assert.Equal(Scenes.SelectStage, ActiveScene);
            Assert.NotNull(GameObject.Find("stage1/stageBG2"));
            // The gallery shows whole seconds: a time of 3.7 is cast to 3 and shown as "00:00:03".
            Assert.Equal(System.TimeSpan.FromSeconds((int)time).ToString(), TextAt("stage1/bestTimeText"));
            Assert.Equal(System.TimeSpan.FromSeconds((int)time).ToString(), TextAt("DialogStageClearTime/txtClearTime"));
            AssertNoErrors();
        }

        [Fact]
        public void AfterTheClearJingleTheGameMusicStartsAgainWhenAsked()
        {
            OpenStage(1);
            PaintParts(0, 1, 2, 0);
            Assert.Equal("PlaySound _gameClearJingle", DarkTonic.MasterAudio.MasterAudio.Log.Last());

            // The music change is called directly on the manager rather than through a typed
            // command.
            Find<SoundManager>("SoundManager").ChangeBGMFunc();

            Assert.Equal("PlaySound _gameBGM", DarkTonic.MasterAudio.MasterAudio.Log.Last());
            AssertNoErrors();
        }

        [Fact]
        public void AStageTheServerLacksShowsTheErrorDialogWhoseButtonReturnsToTheGallery()
        {
            OpenStage(3);

            Assert.Equal(Scenes.Game, ActiveScene);
            Assert.NotNull(GameObject.Find("ToolCanvas/DialogRoot/DialogError"));
            // There is no close button, so btnYes is the only way out of this dialog.
            Assert.Null(GameObject.Find("DialogError/btnClose"));
            Assert.Contains(WWW.RequestLog, u => u.Contains("/nurie3/nuriego3.assetBundle"));
            // The text bundle's request carries a query string, which is why the URL is matched up
            // to the "?".
            Assert.Contains(WWW.RequestLog, u => u.Contains("/nurie3/nurieContactBlockText3.assetBundle?"));

            Do("click DialogError/btnYes");
            Do("wait 1");

            Assert.Equal(Scenes.SelectStage, ActiveScene);
            // The gallery shows stage 3's entry again after the failed stage.
            Assert.NotNull(GameObject.Find("stage3/stageImg"));
            AssertNoErrors();
        }

        [Fact]
        public void AStageWhosePictureCannotBeLoadedShowsTheErrorDialogWithItsReturnButtons()
        {
            // Stage 6: the server has its texts but no picture bundle. Stage 4: its picture bundle holds no "nurieGO4".
            foreach (var (stage, button) in new[] { (6, "btnYes"), (4, "btnClose") })
            {
                // Each pass opens its stage from wherever the previous pass ended; AssertNoErrors
                // runs once, after both stages.
                OpenStage(stage);

                Assert.NotNull(GameObject.Find("ToolCanvas/DialogRoot/DialogError"));
                // The loading cover has to be removed even when loading fails.
                Assert.Null(GameObject.Find("ToolCanvas/nowLoading"));
                Do("click DialogError/" + button);
                Do("wait 1");

                Assert.Equal(Scenes.SelectStage, ActiveScene);
            }
            AssertNoErrors();
        }

        [Fact]
        public void AColourListEndingWithANewlineGivesTheStagesFourColours()
        {
            // Stage 5: its colour list ends with a line break.
            OpenStage(5);

            // The fourth colour has to be 155, 89 and 182 over 255, and with no btnColor4 the
            // trailing line break adds no fifth colour.
            Assert.Equal(new Color(155 / 255f, 89 / 255f, 182 / 255f), Palette[3]);
            Assert.Null(GameObject.Find(Colors + "btnColor4"));
            Assert.True(NurieManager.IsCanTouchBlockParts);
            AssertNoErrors();
        }

        [Fact]
        public void ASlowerReplayAfterResetKeepsTheBestTime()
        {
            OpenStage(1);
            PaintParts(0, 1, 2, 0);
            // The best time comes from this quick first clear, made with no wait.
            float best = DM.GetStageClearBestTimeFunc(1);
            Do("wait 3");
            Do("click btnOK");
            // The clear-time dialog has to be closed before the stage entry can be clicked.
            Do("click DialogStageClearTime/btnClose");

            // The cleared picture opens as it was cleared, in its dialog; its reset starts it afresh.
            Do("click stage1/stageImg");
            Do("wait 2");
            // Part 3 got the third number of 0, 1, 2, 0, so it shows Palette[2] in the reopened
            // picture.
            Assert.Equal(Palette[2], PartColour(3));
            Do("click DialogResetInStageClear/btnNurieReset");
            // The reset closes its dialog, drops the clear flag to 0 and turns the part white
            // again.
            Assert.Null(GameObject.Find("DialogResetInStageClear"));
            Assert.Equal(0, DM.GetIsStageClearFunc(1));
            Assert.Equal(Color.white, PartColour(3));
            // Waiting 20 seconds before the replay makes the second clear more than 10 seconds
            // slower than the first.
            Do("wait 20");
            PaintParts(0, 1, 2, 0);

            var data = DM;
            float time = data.GetStageClearTimeFunc(1);
            Assert.True(time > best + 10, time + " after " + best);
            // A slower clear leaves the best time as it was.
            Assert.Equal(best, data.GetStageClearBestTimeFunc(1));
            Do("wait 3");
            Do("click btnOK");
            Do("wait 2");
            Assert.Equal(System.TimeSpan.FromSeconds((int)time).ToString(), TextAt("DialogStageClearTime/txtClearTime"));
            Assert.Equal(System.TimeSpan.FromSeconds((int)best).ToString(), TextAt("DialogStageClearTime/txtBestTime"));
            // The gallery entry keeps the old best time, not the slower new one.
            Assert.Equal(System.TimeSpan.FromSeconds((int)best).ToString(), TextAt("stage1/bestTimeText"));
            AssertNoErrors();
        }
    }
}
