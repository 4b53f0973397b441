/*
 * Plays the game's audio sources, but only while SoundState is true. Fire and tile-blast sounds
 * rotate over three sources so quick repeats can overlap. Coins use two sources, and the
 * bullet-hit sound is skipped while it is still playing.
 */
using UnityEngine;

public class soundManager : MonoBehaviour {
    public AudioSource FireSnd1, FireSnd2, FireSnd3, BulletHitSnd, GameOverSnd, LevelUpSnd, BtnSnd, BGMusic,
    TileBlastSnd1, TileBlastSnd2, TileBlastSnd3, coinSound1, Coinsound2;

    public bool SoundState;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void FireSound()
    {
        if (SoundState)
        {
            // Uses the first idle source; if all three are busy, the third one restarts.
            if (!FireSnd1.isPlaying)
                FireSnd1.Play();
            else if (!FireSnd2.isPlaying)
                FireSnd2.Play();
            else
                FireSnd3.Play();
        }
    }

    public void BulletHitSound()
    {
        if(SoundState && !BulletHitSnd.isPlaying)
            BulletHitSnd.Play();
    }

    public void GameOverSound()
    {
        if(SoundState)
            GameOverSnd.Play();
    }

    public void LevelUpSound()
    {
        if(SoundState)
            LevelUpSnd.Play();
    }

    public void BtnSound()
    {
        if (SoundState)
            BtnSnd.Play();
    }

    public void BGMusicSound()
    {
        // Music is the only sound that is stopped when SoundState is off.
        if (SoundState)
            BGMusic.Play();
        else
            BGMusic.Stop();
    }

    public void tileBlastSound()
    {
        if (SoundState)
        {
            if (!TileBlastSnd1.isPlaying)
                TileBlastSnd1.Play();
            else if (!TileBlastSnd2.isPlaying)
                TileBlastSnd2.Play();
            else
                TileBlastSnd3.Play();
        }
    }

    public void CoinSound()
    {
        if (SoundState)
        {
            // If both coin sources are busy, the second one restarts.
            if (!coinSound1.isPlaying)
                coinSound1.Play();
            else
                Coinsound2.Play();
        }
    }
}
