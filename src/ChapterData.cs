/*
 * Editor-creatable asset holding one chapter's image, level list and song clips.
 */
using UnityEngine;

[CreateAssetMenu]
public class ChapterData : ScriptableObject
{
    public Sprite Image;
    public Level[] Levels;

    public AudioClip[] Songs;
}
