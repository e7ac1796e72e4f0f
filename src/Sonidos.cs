/*
 * Plays a sound by spawning a copy of a prefab at a position under this object's parent, then
 * destroys it after duration seconds of real time, so a zero time scale does not delay the
 * cleanup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine;


public class Sonidos : MonoBehaviour
{
    [SerializeField] private AudioMixerGroup dialogogrupo;
    public void Sonido(GameObject prefab, Vector3 position, float duration = 1f)
    {
        GameObject temp = Instantiate(prefab, position, Quaternion.identity);
        temp.transform.parent = transform.parent;
        StartCoroutine(EliminateClone(temp, duration));

    }
    IEnumerator EliminateClone(GameObject clone, float timed)
    {
        yield return new WaitForSecondsRealtime(timed);
        Destroy(clone);
    }
}
