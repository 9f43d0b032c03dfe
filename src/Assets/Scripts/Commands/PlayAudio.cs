/*
 * Button callbacks that play sound effects through SoundManager. Only PlayButton's click plays at
 * full volume, and the others use 0.35.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour {

	public void Play(string n)
    {
        SoundManager.instance.PlayFx(n, 0.35f);
    }

    public void PlayButton()
    {
        SoundManager.instance.PlayFx("click", 1f);
    }

    public void PlayBuy()
    {
        SoundManager.instance.PlayFx("buy", 0.35f);
    }
}
