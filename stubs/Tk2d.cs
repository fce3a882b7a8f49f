// Stand-in for the 2D Toolkit plug-in (tk2d): the sprite's colour, the button's switch and the sprite
// animator that plays a clip with the frames, once or looping.
using System;
using UnityEngine;

public class tk2dSprite : Component
{
    public Color color = new Color(1, 1, 1);
}

/// <summary>Its message and target are the scene's wiring, which the player holds.</summary>
public class tk2dButton : MonoBehaviour { }

public class tk2dSpriteAnimationClip
{
    public string name;
    public int frames;
    public float fps;
    public bool once;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip DefaultClip;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    tk2dSpriteAnimationClip playing;
    float clipTime;
    public bool Paused { get; private set; }

    /// <summary>Plays the default clip from its first frame.</summary>
    public void Play()
    {
        playing = DefaultClip;
        clipTime = 0;
        Paused = false;
    }

    /// <summary>True while paused too.</summary>
    public bool IsPlaying(string name) => playing != null && playing.name == name;
    public void Pause() => Paused = true;
    public void Resume() => Paused = false;

    public void Stop()
    {
        playing = null;
        Paused = false;
    }

    void Update()
    {
        if (playing == null || Paused) return;
        clipTime += Engine.FrameTime;
        if (playing.once && clipTime >= playing.frames / playing.fps - 1e-4f)
        {
            var clip = playing;
            playing = null;
            AnimationCompleted?.Invoke(this, clip);
        }
    }
}
