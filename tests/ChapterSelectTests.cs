/*
 * Checks the chapter select of the built menu in the free version, since SceneTest resets
 * IsFullVersion to false. It covers the medal sprites of each chapter, which chapter buttons open
 * the level select, and how saved progress turns medals gold.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChapterSelectTests : SceneTest
{
    [Fact]
    public void FreeVersionOpensTheFirstChapterAndShowsMedals()
    {
        var select = Program.BuildMenu();
        int clicks = 0;
        select.OnChapterClick.AddListener(() => clicks++);
        // Chapter two is cut to its first level before the first frame builds the list.
        select.Chapters[1].Levels = select.Chapters[1].Levels[..1];
        Frames(1);
        var first = select.ChapterList.GetChild(0).GetComponent<ChapterUIElement>();
        Assert.Equal(new[] { select.GoldMedal, select.GrayMedal, select.GrayMedal }, System.Array.ConvertAll(first.Medals, m => m.sprite));
        // The second chapter's button is expected to do nothing in the free version, so the level
        // select gets no chapter.
        select.ChapterList.GetChild(1).GetComponent<Button>().Click();
        Assert.Null(select.LevelSelect.Chapter);
        first.Button.Click();
        Assert.True(select.LevelSelect.gameObject.activeSelf);
        Assert.Same(select.Chapters[0], select.LevelSelect.Chapter);
        // Only the click on the first chapter raised OnChapterClick.
        Assert.Equal(1, clicks);
        // Saving 1 under the key 1-3 is expected to turn the third medal of the first chapter gold
        // once progress is refreshed.
        PlayerPrefs.SetInt("1-3", 1);
        select.RefreshProgress();
        Assert.Same(select.GoldMedal, first.Medals[2].sprite);
        // A fresh ChapterData is expected to give three false flags.
        Assert.Equal(new bool[3], ChapterSelectUI.GetChapterProgress(ScriptableObject.CreateInstance<ChapterData>()));
    }
}
