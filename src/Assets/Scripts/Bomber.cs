/*
 * Fires one Bomber_Bullet from each gun transform, aligned with the craft's rotation and carrying
 * its damage, then plays one random laser sound; with no guns it only logs a warning.
 */
using UnityEngine;

public class Bomber : EarthCraft
{
    protected override void Fire()
    {
        if (guns.Length == 0)
        {
            Debug.LogWarning("No guns to fire from in " + gameObject.name);
            return;
        }

        for (int i = 0; i < guns.Length; i++)
        {
            GameObject bullet = TrashMan.spawn("Bomber_Bullet", guns[i].position, t.rotation);
            bullet.GetComponent<Bullet>().Fire(damage);
        }

        PlayFireSound();
    }

    protected virtual void PlayFireSound()
    {
        string[] fireSounds = { "LsrSml1", "LsrSml2", "LsrSml3", "LsrSml4" };

        // With the int overload the upper bound is exclusive, so any of the four clips can play.
        SoundManager.instance.PlayFx(fireSounds[Random.Range(0, fireSounds.Length)],0.35f);
    }

}
