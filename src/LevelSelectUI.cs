using UnityEngine;

/// <summary>
/// The level list of one chapter, shown when its chapter is clicked.
/// </summary>
public class LevelSelectUI : MonoBehaviour
{
    public ChapterData Chapter { get; private set; }

    public void Show(ChapterData chapter)
    {
        this.Chapter = chapter;
        this.gameObject.SetActive(true);
    }
}
