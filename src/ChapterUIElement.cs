/*
 * Fills one entry of the chapter list. SetUp stores the chapter, shows its image, makes the button
 * clickable only when unlocked, and adds a listener that shows the chapter's levels before running
 * onClick. Each SetUp call adds another listener. SetCompleted gives medal i gold when
 * completed[i] is true and gray otherwise.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One chapter in the chapter list: its image, button and a medal per level.
/// </summary>
public class ChapterUIElement : MonoBehaviour
{
    public Image ChapterImage;
    public Button Button;
    public Image[] Medals;

    public ChapterData CurrentChapter { get; private set; }

    public void SetUp(ChapterData chapter, LevelSelectUI levelSelect, bool unlocked, UnityAction onClick)
    {
        this.CurrentChapter = chapter;
        this.ChapterImage.sprite = chapter.Image;
        this.Button.interactable = unlocked;
        this.Button.onClick.AddListener(() =>
        {
            levelSelect.Show(chapter);
            onClick();
        });
    }

    public void SetCompleted(bool[] completed, Sprite gold, Sprite gray)
    {
        for (int i = 0; i < this.Medals.Length; i++)
            this.Medals[i].sprite = completed[i] ? gold : gray;
    }
}
