using UnityEngine;

/// <summary>
/// One letter of the alphabet: its card, its animation and audio, the hand tutorial and the points
/// a trace must pass.
/// </summary>
[CreateAssetMenu(menuName = "Letter")]
public class Letter : ScriptableObject
{
    /// <summary>
    /// The animation prefab; null when the letter has none and goes straight to drawing.
    /// </summary>
    public GameObject Animation;
    public AudioClip AudioClip;
    public AnimationClip TuitorialAnimation;
    public float Yposition;
    public Sprite Sprite;
    /// <summary>
    /// Relative to the centre card's position.
    /// </summary>
    public Vector2[] TracePoints;
}
