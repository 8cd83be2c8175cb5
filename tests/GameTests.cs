/*
 * Checks the game screen's start-up values, the GamePlayHandler singleton, CSV level generation,
 * BrickModel parsing and touch input. Each test works on the shared GameScene or on objects built
 * with GameScene.Make. Touch input is driven frame by frame through the static Input fields and an
 * Update message.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void GameScreenShowsStoredValuesAndKeepsOneHandler()
    {
        // Quitting clears the current scene so the new one reads the star count stored just
        // before.
        Application.Quit();
        Storage.SetStar(7);
        scene = new GameScene();
        Assert.Equal("0", scene.gamePlay.txtBallNumber.text);
        Assert.Equal("1", scene.gameManager.txtNumberLevel.text);
        Assert.Equal("12", scene.gameManager.txtBestSurvival.text);
        Assert.Equal("7", scene.gameManager.txtNumberStar.text);

        scene.gamePlay.UpdateUIBallNumber(4);
        Assert.Equal("4", scene.gamePlay.txtBallNumber.text);
        scene.gamePlay.HideTxtNumberBall();
        Assert.False(scene.gamePlay.BallNumber.activeSelf);
        scene.gamePlay.ShowTxtNumberBall();
        Assert.True(scene.gamePlay.BallNumber.activeSelf);

        var second = GameScene.Make("Second", "Untagged", typeof(GamePlayHandler));
        // Activating a second GamePlayHandler removes it, and Instance keeps pointing at the
        // first.
        second.SetActive(true);
        Assert.Null(second.GetComponent<GamePlayHandler>());
        Assert.Same(scene.gamePlay, GamePlayHandler.Instance);
    }

    [Fact]
    public void RenderCSVWritesNumberedLevelFiles()
    {
        var csv = GameScene.Make("CSV", "Untagged", typeof(CSVRender)).GetComponent<CSVRender>();
        csv.maxFile = 2;
        csv.maxRow = 3;
        csv.maxCollumn = 4;
        csv.bricksType = new[] { "1", "2", "3", "4", "5", "6" };
        csv.minBrickHealth = 1;
        csv.maxBrickHealth = 4;
        csv.fileName = "test-level";
        csv.RenderCSV();
        // Files are numbered across calls: two runs with maxFile 2 write files 1 to 4, each with 3
        // rows of 4 cells.
        csv.RenderCSV();
        for (int i = 1; i <= 4; i++)
        {
            string path = Application.persistentDataPath + "/test-level" + i + ".csv";
            string[] rows = File.ReadAllText(path).TrimEnd().Split('\n');
            File.Delete(path);
            Assert.Equal(3, rows.Length);
            foreach (var row in rows)
            {
                string[] cells = row.TrimEnd('\r').Split(',');
                Assert.Equal(4, cells.Length);
                // Each cell is either empty or a brick type and a health, joined by a dot.
                Assert.All(cells, cell => Assert.Matches(@"^([13-6]\.[1-3]|2[0235]\.1|)$", cell));
            }
        }
        csv.ScaleInput(2);
        Assert.Equal(new Vector3(2, 2, 2), csv.transform.localScale);
    }

    [Fact]
    public void BrickModelParsesTextAndTakesNumbers()
    {
        var parsed = new BrickModel("22", "3");
        Assert.Equal((22, 3), (parsed.id, parsed.health));
        // Health defaults to 0 when not given, and non-numeric text throws FormatException.
        Assert.Equal(0, new BrickModel("22").health);
        Assert.Throws<FormatException>(() => new BrickModel("x"));

        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        new BrickModel(5).Show();
        Console.SetOut(console);
        // Show prints id and health joined by an underscore; the numeric constructor gives health
        // -1.
        Assert.Equal("5_-1", output.ToString().Trim());
    }

    [Fact]
    public void TouchDragsWhileHeldAndReleasesForOneFrame()
    {
        var input = scene.input;
        Input.buttonDown = true;
        Input.mousePosition = new Vector3(540, 960, 0);
        // Pressing starts a hold at the pressed position.
        input.gameObject.SendMessage("Update", null);
        Assert.True(input.hold);

        Input.buttonDown = false;
        Input.mousePosition = new Vector3(640, 1060, 0);
        // While held, direction is the current point minus the start: (640 - 540, 1060 - 960) =
        // (100, 100).
        input.gameObject.SendMessage("Update", null);
        Near(100, 100, input.direction);
        Assert.False(input.release);

        Input.buttonUp = true;
        Input.mousePosition = new Vector3(732, 960, 0);
        // Release ends the hold, sets release for that frame and leaves the final drag (192, 0);
        // that release point maps to (1, 0) in the world.
        input.gameObject.SendMessage("Update", null);
        Input.buttonUp = false;
        Assert.True(input.release);
        Assert.False(input.hold);
        Near(192, 0, input.direction);
        Near(1, 0, input.MousePosInWorld);

        // On the next frame release is cleared and direction returns to zero.
        input.gameObject.SendMessage("Update", null);
        Assert.False(input.release);
        Near(0, 0, input.direction);
    }
}
