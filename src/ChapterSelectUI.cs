/*
 * Builds one entry per ChapterData under ChapterList at startup and sets three medals on each from
 * saved level results. Progress comes from PlayerPrefs keyed by level name, where a stored 1 means
 * completed. RefreshProgress re-reads it for active entries.
 */
using UnityEngine.Events;

public class ChapterSelectUI : UnityEngine.MonoBehaviour
{
    public ChapterData[] Chapters;
    public UnityEngine.GameObject ChapterPrefab;
    public UnityEngine.Transform ChapterList;
    public LevelSelectUI LevelSelect;

    public UnityEngine.Sprite GoldMedal;
    public UnityEngine.Sprite GrayMedal;

    public UnityEngine.Events.UnityEvent OnChapterClick;

    public void Start ()
    {
        var firstChapter = true;
        foreach (var chapter in Chapters)
        {
            var obj = UnityEngine.Object.Instantiate(ChapterPrefab);
            obj.transform.SetParent(ChapterList, false);
            var element = obj.GetComponent<ChapterUIElement>();
            element.SetUp(chapter, LevelSelect, firstChapter, OnChapterClick.Invoke);

            element.SetCompleted(GetChapterProgress(chapter), GoldMedal, GrayMedal);
            // From the second chapter on, the flag passed to SetUp equals
            // GameConfig.IsFullVersion, so outside the full version only the first chapter gets
            // true.
            firstChapter = GameConfig.IsFullVersion;
        }
    }

    public static bool[] GetChapterProgress(ChapterData chapter)
    {
        if (chapter.Levels.Length == 0)
        {
            return new bool[3] {false, false, false};
        }
        var levelZeroStatus = UnityEngine.PlayerPrefs.GetInt(chapter.Levels[0].LevelName, 0);
        // Only the first three levels count, and a missing level reads as 0. For example, two
        // levels give {level0 done, level1 done, false}.
        var levelOneStatus = chapter.Levels.Length < 2 ? 0 : UnityEngine.PlayerPrefs.GetInt(chapter.Levels[1].LevelName, 0);
        var levelTwoStatus = chapter.Levels.Length < 3 ? 0 : UnityEngine.PlayerPrefs.GetInt(chapter.Levels[2].LevelName, 0);

        return new bool[3] {levelZeroStatus == 1, levelOneStatus == 1, levelTwoStatus == 1};
    }

    public void RefreshProgress()
    {
        for (int i = 0; i < ChapterList.childCount; i++)
        {
            var element = ChapterList.GetChild(i).GetComponent<ChapterUIElement>();
            // Inactive entries keep their old medals.
            if (!element.gameObject.activeSelf)
            {
                continue;
            }

            element.SetCompleted(GetChapterProgress(element.CurrentChapter), GoldMedal, GrayMedal);
        }
    }
}
